SELECT
    tbGaveta_Movimentos.inCodigo,
    tbGaveta_Movimentos.teDocumento_Tipo,
    tbGaveta_Movimentos.inDocumento_Numero,
    tbGaveta_Movimentos.dhData,
    tbGaveta_Movimentos.inOperador,
    tbGaveta_Movimentos.inGaveta,
    tbGaveta_Movimentos.moValor,
    tbGaveta_Movimentos.teObservacoes,
    tbGaveta_Movimentos.inFilial,
    tbGaveta_Movimentos.teNatureza
FROM tbGaveta_Movimentos
WHERE tbGaveta_Movimentos.inCodigo > 0
    @inCodigo
    @teDocumento_Tipo
    @inDocumento_Numero
    @inFilial
    @dhData
    @operador
    @gaveta
    @dhInicio
    @dhFim
@orderBy
