SELECT
    tbArmazens_Fornecedores_Internos.byArmazem,
    tbArmazens_Fornecedores_Internos.inFornecedor,
    ISNULL(tbFornecedores.teNome, '') teNome
FROM tbArmazens_Fornecedores_Internos
    LEFT JOIN tbFornecedores ON tbFornecedores.inCodigo = tbArmazens_Fornecedores_Internos.inFornecedor
WHERE 1=1
    @byArmazem
    @inFornecedor
ORDER BY tbArmazens_Fornecedores_Internos.byArmazem, tbArmazens_Fornecedores_Internos.inFornecedor
