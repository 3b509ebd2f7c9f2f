namespace AccountApplication.Enums
{
    /// <summary>
    /// Status of a customer application, as CustomerApplicationModel.Status carries it.
    /// </summary>
    public enum CustomerApplicationStatus
    {
        ActWaiting = 1,
        ActFailed = 3,
        DeactWaiting = 4,
        DeactFailed = 7,
        ActCallbackWaiting = 8,
        DeactCallbackWaiting = 9
    }
}
