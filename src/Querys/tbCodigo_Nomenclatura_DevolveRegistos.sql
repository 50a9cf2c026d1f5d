SELECT
    @paginado,
    tbCodigo_Nomenclatura.inArtigo,
    tbCodigo_Nomenclatura.loAlterado,
    tbCodigo_Nomenclatura.teCodigo,
    tbCodigo_Nomenclatura.teDescricao
FROM tbCodigo_Nomenclatura
WHERE 1=1
    @inArtigo
    @teCodigo
    @teDescricao
