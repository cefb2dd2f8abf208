// Stand-in for the maker's DBCOMMON library: the two enums that DbConvertWork uses.
namespace DBCOMMON
{
    /// <summary>Card business type: payments pass 0, receipts 1, and 2 where either may hold.</summary>
    public enum CardAcctGubun : sbyte
    {
        Withdraw = 0,
        Deposit = 2,
    }

    /// <summary>Cashbook account sections, numbered from Expenses up to LongTermLiabilities.</summary>
    public enum AccntSection : sbyte
    {
        Expenses = 0,
        LongTermLiabilities = 4,
    }
}
