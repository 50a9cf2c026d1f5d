SELECT
    tbViaturas.teMatricula,
    ISNULL(tbViaturas.teMarca, '') teMarca,
    ISNULL(tbViaturas.teModelo, '') teModelo,
    ISNULL(tbViaturas.byFilial, 0) byFilial,
    ISNULL(tbViaturas.loInterna, 0) loInterna
FROM tbViaturas
WHERE 1 = 1 @byFilial @matricula @loInterna
ORDER BY tbViaturas.teMatricula
