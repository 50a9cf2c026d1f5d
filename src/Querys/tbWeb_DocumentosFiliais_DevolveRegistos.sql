SELECT
    tbWeb_DocumentosFiliais.inFilial,
    tbWeb_DocumentosFiliais.inArmazem,
    tbWeb_DocumentosFiliais.teDocumento_Tipo
FROM tbWeb_DocumentosFiliais
WHERE 1=1 @inFilial @inArmazem @teDocumento_Tipo
ORDER BY tbWeb_DocumentosFiliais.inFilial, tbWeb_DocumentosFiliais.inArmazem, tbWeb_DocumentosFiliais.teDocumento_Tipo
