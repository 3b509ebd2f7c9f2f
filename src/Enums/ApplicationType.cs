namespace AccountApplication.Enums
{
    /// <summary>
    /// Product ids of the management service, as CustomerApplicationModel.ApplicationId carries them.
    /// </summary>
    public enum ApplicationType
    {
        EDefter = 1,
        EFatura = 2,
        EArsiv = 3,
        EBilet = 4,
        EIrsaliye = 5,
        ESMM = 6,
        EMM = 7
    }
}
