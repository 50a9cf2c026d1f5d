SELECT tbDescontos.inCodigo, tbDescontos.teDescricao
FROM tbDescontos
ORDER BY tbDescontos.inCodigo
