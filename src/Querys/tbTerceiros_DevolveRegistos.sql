SELECT
    tbTerceiros.inCodigo,
    tbTerceiros.teNome,
    tbTerceiros.teMorada,
    tbTerceiros.teContribuinte,
    tbTerceiros.teTelefone,
    tbTerceiros.teFax,
    tbTerceiros.teMail,
    tbTerceiros.teSite,
    tbTerceiros.byMoeda,
    tbTerceiros.teMoeDescricao,
    tbTerceiros.dhDatCriacao,
    tbTerceiros.dhDatEntrada,
    tbTerceiros.meObservacoes,
    tbTerceiros.loSuspenso,
    tbTerceiros.teContacto,
    tbTerceiros.inLocalidade,
    tbTerceiros.inCodigo_Postal,
    tbTerceiros.loAlterado,
    @paginado
FROM tbTerceiros
WHERE tbTerceiros.inCodigo > 0
    @inCodigo
    @teNome
    @teContribuinte
