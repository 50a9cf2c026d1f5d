-- Conteúdos (ficheiros) das promoções; o método troca @inCodigo e @inPromocao pelos filtros
SELECT tbWeb_Promocoes_Conteudo.inCodigo,
       tbWeb_Promocoes_Conteudo.inPromocao,
       ISNULL(tbWeb_Promocoes_Conteudo.teCaminho, '') teCaminho
  FROM tbWeb_Promocoes_Conteudo WITH (NOLOCK)
 WHERE 1 = 1 @inCodigo @inPromocao
 ORDER BY tbWeb_Promocoes_Conteudo.inPromocao, tbWeb_Promocoes_Conteudo.inCodigo
