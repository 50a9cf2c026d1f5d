SELECT
    YEAR(tbVendas_Cabecalhos.dhData_Emissao) Ano,
    MONTH(tbVendas_Cabecalhos.dhData_Emissao) Mes,
    ISNULL(SUM(tbVendas_Cabecalhos.moTotal_Descontado), 0) Total
FROM tbVendas_Cabecalhos
WHERE YEAR(tbVendas_Cabecalhos.dhData_Emissao) >= YEAR(GETDATE()) - 1
    AND tbVendas_Cabecalhos.byOperador = #OPERADOR#
    AND tbVendas_Cabecalhos.teDocumento_Tipo IN (#DOCUMENTOS#)
GROUP BY YEAR(tbVendas_Cabecalhos.dhData_Emissao), MONTH(tbVendas_Cabecalhos.dhData_Emissao)
ORDER BY Ano, Mes
