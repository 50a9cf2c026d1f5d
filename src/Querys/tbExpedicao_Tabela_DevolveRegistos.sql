SELECT tbExpedicao_Tabela.byMeio_Expedicao, tbExpedicao_Tabela.nuPeso, tbExpedicao_Tabela.moPreco
FROM tbExpedicao_Tabela
WHERE tbExpedicao_Tabela.byMeio_Expedicao > 0 @byMeio_Expedicao
ORDER BY tbExpedicao_Tabela.byMeio_Expedicao, tbExpedicao_Tabela.nuPeso
