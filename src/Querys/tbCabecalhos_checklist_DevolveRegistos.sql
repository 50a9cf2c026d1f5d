SELECT
    tbCabecalhos_checklist.inDocumento_Numero,
    tbCabecalhos_checklist.inParteViatura,
    tbCabecalhos_checklist.teDocumento_tipo,
    tbCabecalhos_checklist.teObservacoes
FROM tbCabecalhos_checklist
WHERE 1=1
    @teDocumento_tipo
    @inDocumento_Numero
    @inParteViatura
ORDER BY tbCabecalhos_checklist.inParteViatura
