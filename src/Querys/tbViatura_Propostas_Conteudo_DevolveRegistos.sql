SELECT tbViatura_Propostas_Conteudo.*
FROM tbViatura_Propostas_Conteudo
WHERE 1 = 1 @inRegisto @inDocumento_Numero_Proposta @teDocumento_Tipo
ORDER BY tbViatura_Propostas_Conteudo.inRegisto
