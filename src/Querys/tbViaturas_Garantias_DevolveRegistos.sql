SELECT
    tbViaturas_Garantias.inEntidade,
    tbViaturas_Garantias.inPeriodo,
    tbViaturas_Garantias.teMatricula
FROM tbViaturas_Garantias
@teMatricula
ORDER BY tbViaturas_Garantias.inEntidade, tbViaturas_Garantias.inPeriodo
