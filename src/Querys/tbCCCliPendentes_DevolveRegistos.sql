SELECT
    @paginado,
    tbCCCliPendentes.byFilial,
    tbCCCliPendentes.bySeccao,
    tbCCCliPendentes.byTipo,
    tbCCCliPendentes.dhDatEmissao,
    tbCCCliPendentes.dhDatVencimento,
    tbCCCliPendentes.dhData_Execucao,
    tbCCCliPendentes.inCliente,
    tbCCCliPendentes.inDocNumero,
    tbCCCliPendentes.inEntidade,
    tbCCCliPendentes.inMoeda,
    tbCCCliPendentes.inOrdem,
    tbCCCliPendentes.loLetras,
    tbCCCliPendentes.loPredatados,
    tbCCCliPendentes.loSeleccionado,
    tbCCCliPendentes.moLiquido,
    tbCCCliPendentes.moPago,
    tbCCCliPendentes.moPendente,
    tbCCCliPendentes.moValor,
    tbCCCliPendentes.nuCambio,
    tbCCCliPendentes.teConta,
    tbCCCliPendentes.teDescricao,
    tbCCCliPendentes.teDocNumExterno,
    tbCCCliPendentes.teDocTipo,
    tbCCCliPendentes.teDocumentos_Liquidacao
FROM tbCCCliPendentes
    LEFT JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.teDocumento_Tipo = tbCCCliPendentes.teDocTipo AND tbVendas_Cabecalhos.inDocumento_Numero = tbCCCliPendentes.inDocNumero
WHERE 1=1
    @inCliente
    @byFilial
    @byTipo
    @teDocTipo
    @dataInicio
    @dataFim
