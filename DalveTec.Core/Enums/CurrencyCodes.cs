/*
 * Currency codes numbered from 0, each with its code as display text.
 */
namespace DalveTec.Core.Enums {
    public enum CurrencyCodes {
        [StringValue("TL")]
        TL = 0,
        [StringValue("USD")]
        USD = 1,
        [StringValue("EUR")]
        EUR = 2
    }
}
