SELECT
    tbWeb_Motivos_Incidecias.inRegisto,
    ISNULL(tbWeb_Motivos_Incidecias.teDescricao, '') teDescricao
FROM tbWeb_Motivos_Incidecias
WHERE 1 = 1 @inRegisto
ORDER BY tbWeb_Motivos_Incidecias.inRegisto
