SELECT tbCCCliPendentes.teDocTipo
      ,tbCCCliPendentes.inDocNumero
      ,tbCCCliPendentes.dhData_Execucao
      ,tbCCCliPendentes.dhDatEmissao
      ,tbCCCliPendentes.dhDatVencimento
      ,tbCCCliDocumentos.teDescricao
      ,tbCCCliPendentes.moValor
      ,tbCCCliPendentes.moLiquido
      ,tbCCCliPendentes.moPendente
      ,tbCCCliPendentes.inCliente
      ,tbCCCliPendentes.inEntidade
      ,SUM(tbCCCliPendentes.moPendente) OVER (ORDER BY tbCCCliPendentes.dhDatEmissao, tbCCCliPendentes.teDocTipo, tbCCCliPendentes.inDocNumero) AS acumulado
      ,DATEDIFF(day, tbCCCliPendentes.dhDatVencimento, GETDATE()) AS ndias
      ,COUNT(*) OVER () AS total
FROM tbCCCliPendentes
     INNER JOIN tbCCCliDocumentos ON tbCCCliDocumentos.teCodigo = tbCCCliPendentes.teDocTipo
     INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.teDocumento_Tipo = tbCCCliPendentes.teDocTipo
                                   AND tbVendas_Cabecalhos.inDocumento_Numero = tbCCCliPendentes.inDocNumero
WHERE tbCCCliPendentes.moPendente <> 0
 @dataInicio
 @dataFim
 @vencido
 @estados
 @inCliente
 @documentos
ORDER BY tbCCCliPendentes.dhDatEmissao, tbCCCliPendentes.teDocTipo, tbCCCliPendentes.inDocNumero
