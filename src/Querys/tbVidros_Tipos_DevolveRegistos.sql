SELECT
    tbVidros_Tipos.teCodigo,
    ISNULL(tbVidros_Tipos.teDescricao, '') teDescricao
FROM tbVidros_Tipos
WHERE 1=1 @teCodigo @teDescricao

