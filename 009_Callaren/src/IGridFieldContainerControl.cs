namespace ElteVel
{
    /// <summary>
    /// Marks a control that hosts grid fields of a medical record (care plan, devices,
    /// interventions, ...); GridField looks for such a parent.
    /// </summary>
    public interface IGridFieldContainerControl
    {
    }
}
