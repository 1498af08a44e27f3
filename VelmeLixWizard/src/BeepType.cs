namespace VelmeLixWizard
{
    /// <summary>
    /// Define o tipo de <i>BEEP</i> que será emitido.
    /// </summary>
    enum BeepType
    {
        /// <summary>
        /// Emite o som de uma exclamação.
        /// </summary>
        Exclamation = 0,

        /// <summary>
        /// Emite um ruído.
        /// </summary>
        Hand = 1
    }
}
