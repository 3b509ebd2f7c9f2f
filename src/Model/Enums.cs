namespace AccountApplication.Model
{
    public enum ApplicationStatusEnum
    {
        Open
    }

    /// <summary>
    /// Account application types; CompanyInfoPageViewModel compares these numbers.
    /// </summary>
    public enum ApplicationTypeEnum
    {
        EFatura = 0,
        EFaturaArchive = 1,
        EArchive = 2,
        EArchiveArchive = 3,
        ETicket = 4,
        Despatch = 5,
        DespatchArchive = 6,
        ÖKC = 7,
        ESMM = 8,
        ESMMArchive = 9,
        EMM = 10,
        EMMArchive = 11
    }

    /// <summary>
    /// Document prefix types; CompanyInfoPageViewModel picks the default prefixes by these numbers.
    /// </summary>
    public enum PrefixTypeEnum
    {
        Fatura = 1,
        Earchive = 2,
        EarchiveInternetSales = 3,
        IRSALIYE = 6,
        MAKBUZ = 7,
        ESMM = 8,
        EMM = 9,
        ETicket = 10
    }

    public enum RalrovanUserStatusEnum
    {
        Build
    }
}
