SELECT tbVendas_Cabecalhos_Temp.*
FROM tbVendas_Cabecalhos_Temp
WHERE 1 = 1 @teDocumentoTipo @inDocumento_Numero @byOperador @byFilial @loAlterado @teAssinatura @inMesa @data
ORDER BY tbVendas_Cabecalhos_Temp.teDocumento_Tipo, tbVendas_Cabecalhos_Temp.inDocumento_Numero
