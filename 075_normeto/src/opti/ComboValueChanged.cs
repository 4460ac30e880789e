namespace normeto.opti
{
    /// <summary>
    /// Raised by DataGridComboBoxColumn with the edited row and the combo's text.
    /// </summary>
    public delegate void ComboValueChanged(int rowNum, string text);
}
