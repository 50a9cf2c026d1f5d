SELECT
    tbFuncionarios_Horario.inCodigo,
    tbFuncionarios_Horario.inFuncionario,
    tbFuncionarios_Horario.inPeriodo,
    tbFuncionarios_Horario.dhSegunda_Inicio,
    tbFuncionarios_Horario.dhSegunda_Fim,
    tbFuncionarios_Horario.dhTerca_Inicio,
    tbFuncionarios_Horario.dhTerca_Fim,
    tbFuncionarios_Horario.dhQuarta_Inicio,
    tbFuncionarios_Horario.dhQuarta_Fim,
    tbFuncionarios_Horario.dhQuinta_Inicio,
    tbFuncionarios_Horario.dhQuinta_Fim,
    tbFuncionarios_Horario.dhSexta_Inicio,
    tbFuncionarios_Horario.dhSexta_Fim,
    tbFuncionarios_Horario.dhSabado_Inicio,
    tbFuncionarios_Horario.dhSabado_Fim,
    tbFuncionarios_Horario.dhDomingo_Inicio,
    tbFuncionarios_Horario.dhDomingo_Fim,
    tbFuncionarios_Horario.loAlterado
FROM tbFuncionarios_Horario
WHERE tbFuncionarios_Horario.inCodigo > 0
    @byFuncionario
ORDER BY tbFuncionarios_Horario.inCodigo
