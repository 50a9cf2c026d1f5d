SELECT
    tbOperadores.byNumero,
    ISNULL(tbOperadores.byCodigo, 0) byCodigo,
    ISNULL(tbOperadores.teNome, '') teNome,
    ISNULL(tbOperadores.teChave, '') teChave
FROM tbOperadores @teNome @byNumero @byCodigo
