SELECT tbConMovimentos.*
FROM tbConMovimentos
WHERE 1 = 1 @teMovTipo @inMovNumero @inDocNumero @teDocTipo
ORDER BY tbConMovimentos.teMovTipo, tbConMovimentos.inMovNumero
