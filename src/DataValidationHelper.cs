namespace TagValidators
{
    /// <summary>
    /// Yes/no checks of the values entered on the financial-planning and sales-network forms,
    /// beside ValidatorHelpers.
    /// </summary>
    public static class DataValidationHelper
    {
    }
}
