SELECT CAST(ISNULL(SUM(tbVendas_Linhas.nuQuantidade), 0) AS int) Quantidade
FROM tbVendas_Linhas
    INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Linhas.inDocumento_Numero
        AND tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo
WHERE tbVendas_Cabecalhos.inEstado = @idEstadoOrFaturado
    AND tbVendas_Cabecalhos.teDocumento_Tipo IN (@docs)
    AND tbVendas_Linhas.teReferencia = @referencia
    AND tbVendas_Linhas.byArmazem = @idArmazem
