SELECT tbDossier.inCodigo, tbDossier.teMatricula, tbDossier.dhData, tbDossier.teDocumento_Tipo, tbDossier.inDocumento_Numero
FROM tbDossier
WHERE tbDossier.inCodigo > 0 @inCodigo @teDocumento_Tipo @inDocumento_Numero @teMatricula
ORDER BY tbDossier.inCodigo
