-- Resumo dos recebimentos de clientes entre @CampoDataInicial e @CampoDataFinal
-- (recebido: data de liquidação no período; atrasado/antecipado/do mês: pela data de vencimento do documento liquidado)
-- (@CampoIdVendedor: só os documentos do vendedor pedido, ou nada quando não há vendedor)
SELECT
     (SELECT ISNULL(SUM(moValor), 0) FROM tbCCCliPendentes WHERE dhDatVencimento >= @CampoDataInicial AND dhDatVencimento <= @CampoDataFinal @CampoIdVendedor ) AS ValorPrevisto
    ,ISNULL(SUM(Recebimentos.moCredito), 0) AS ValorTotalRecebido
    ,ISNULL(SUM(CASE WHEN Recebimentos.dhDatVencimento < @CampoDataInicial THEN Recebimentos.moCredito ELSE 0 END), 0) AS ValorRecebidoAtrasado
    ,ISNULL(SUM(CASE WHEN Recebimentos.dhDatVencimento > @CampoDataFinal THEN Recebimentos.moCredito ELSE 0 END), 0) AS ValorRecebidoAntecipado
    ,ISNULL(SUM(CASE WHEN Recebimentos.dhDatVencimento >= @CampoDataInicial AND Recebimentos.dhDatVencimento <= @CampoDataFinal THEN Recebimentos.moCredito ELSE 0 END), 0) AS ValorRecebidoMes
    ,(SELECT ISNULL(SUM(moPendente), 0) FROM tbCCCliPendentes WHERE dhDatVencimento <= @CampoDataFinal @CampoIdVendedor ) AS TotalPendente
    ,(SELECT ISNULL(SUM(moPendente), 0) FROM tbCCCliPendentes WHERE dhDatVencimento >= @CampoDataInicial AND dhDatVencimento <= @CampoDataFinal @CampoIdVendedor ) AS TotalPendenteMes
FROM tbCCCliHistorico Recebimentos
WHERE Recebimentos.dhData_Liquidacao >= @CampoDataInicial
  AND Recebimentos.dhData_Liquidacao <= @CampoDataFinal
  @CampoIdVendedor 
