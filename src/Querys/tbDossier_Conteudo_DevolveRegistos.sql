SELECT tbDossier_Conteudo.*
FROM tbDossier_Conteudo
WHERE tbDossier_Conteudo.inCodigo > 0 @inCodigo @inDossier @inParte @teOrigem
ORDER BY tbDossier_Conteudo.inCodigo
