namespace FT.TradingBL
{
    /// <summary>Exchange ids, the keys of User.ExchangesAllowed and the values of the exchange list.</summary>
    public enum enumExchange
    {
        NSE = 1,
        BSE = 8,
        NSE_FO = 256,
        MSEI_EQUITY = 512,
        MSEI_FIM = 1024,
        DSE = 2048
    }

    /// <summary>Template column ids of the columns the page reads by id.</summary>
    public enum enumTemplateColumns
    {
        ExchangeFlag = 1,
        ScripToken = 7,
        Symbol = 31,
        Series = 32
    }
}
