SELECT tbFornecedores.*, @paginado
FROM tbFornecedores
WHERE tbFornecedores.inCodigo > 0 @inCodigo @teDescricao @teContribuinte @teContacto @loInativo
