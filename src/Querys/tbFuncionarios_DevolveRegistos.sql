SELECT tbFuncionarios.*, @paginado
FROM tbFuncionarios
WHERE tbFuncionarios.byCodigo > 0 @byCodigo @inGrupo @teNome @byFilial @loInativo @loVendedor
