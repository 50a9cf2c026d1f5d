SELECT tbCondicoes_Pagamento.byCodigo, tbCondicoes_Pagamento.teDescricao, tbCondicoes_Pagamento.inDias
FROM tbCondicoes_Pagamento
WHERE tbCondicoes_Pagamento.byCodigo > 0 @byCodigo
ORDER BY tbCondicoes_Pagamento.byCodigo
