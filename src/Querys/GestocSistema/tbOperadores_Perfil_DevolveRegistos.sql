SELECT
    tbOperadores_Perfil.inCodigo,
    ISNULL(tbOperadores_Perfil.teDescricao, '') teDescricao
FROM tbOperadores_Perfil
ORDER BY tbOperadores_Perfil.inCodigo
