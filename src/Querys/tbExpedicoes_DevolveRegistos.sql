SELECT tbExpedicoes.byCodigo, tbExpedicoes.teDescricao, @paginado
FROM tbExpedicoes
WHERE tbExpedicoes.byCodigo > 0 @byCodigo @teDescricao
