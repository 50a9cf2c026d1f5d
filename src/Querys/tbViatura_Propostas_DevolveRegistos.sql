SELECT tbViatura_Propostas.*, @paginado
FROM tbViatura_Propostas
LEFT JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.teDocumento_Tipo = tbViatura_Propostas.teDocumento_Tipo
    AND tbVendas_Cabecalhos.inDocumento_Numero = tbViatura_Propostas.inDocumento_Numero
WHERE 1 = 1 @inDoc_Numero @teDoc_Tipo @intEstado @byVendedor @dataInicio @dataFim @teClienteNome @teClienteContribuinte @teClienteContacto @inMarcaProposta @inModeloProposta @inSerieProposta @byFilial
ORDER BY tbViatura_Propostas.inDocumento_Numero DESC
