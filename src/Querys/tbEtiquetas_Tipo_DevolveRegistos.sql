SELECT tbEtiquetas_Tipo.inCodigo, tbEtiquetas_Tipo.teDesignacao, @paginado
FROM tbEtiquetas_Tipo
WHERE tbEtiquetas_Tipo.inCodigo > 0 @inCodigo @teDesignacao
