SELECT
    tbArmazens.byCodigo,
    ISNULL(tbArmazens.teDescricao, '') teDescricao,
    ISNULL(tbArmazens.byFilial, 0) byFilial
FROM tbArmazens
WHERE 1 = 1
