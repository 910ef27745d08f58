/*
 * Turns interface-typed data objects back into their concrete data classes, one static method per
 * pair, each built on the C# as operator. No conversion builds a new object: the result is the
 * argument itself, typed as the class, or null. Null comes back both for a null argument and for
 * an object that implements the interface through some other class, so callers cannot tell those
 * two cases apart from the result.
 */
using TalviTia.GripsNow.Interfaces.Data;
using System;

namespace TalviTia.GripsNow.Interfaces
{
    /// <summary>
    /// Holds no fields; each method depends on its argument alone.
    /// </summary>
    public class Converter
    {
        /// <summary>
        /// Example: a PaymentMethod passed as IPaymentMethod comes back as the same instance, while
        /// a different IPaymentMethod implementation gives null, not an exception.
        /// </summary>
        public static PaymentMethod ConvertPaymentMethod(IPaymentMethod value)
        {
            return value as PaymentMethod;
        }

        public static Country ConvertCountry(ICountry value)
        {
            return value as Country;
        }

        public static Currency ConvertCurrency(ICurrency value)
        {
            return value as Currency;
        }

        public static Tred ConvertTred(ITred value)
        {
            return value as Tred;
        }

        public static Amounts ConvertAmounts(IAmounts value)
        {
            return value as Amounts;
        }

        public static RefundPerVATRate ConvertRefundPerVATRate(IRefundPerVATRate value)
        {
            return value as RefundPerVATRate;
        }

        public static Good ConvertGood(IGood value)
        {
            return value as Good;
        }

        public static DetailedAmounts ConvertDetailedAmounts(IDetailedAmounts value)
        {
            return value as DetailedAmounts;
        }

        public static LogicalBlock ConvertLogicalBlock(ILogicalBlock value)
        {
            return value as LogicalBlock;
        }

        public static Transaction ConvertTransaction(ITransaction value)
        {
            return value as Transaction;
        }

        public static Cheque ConvertCheque(ICheque value)
        {
            return value as Cheque;
        }

        public static Service ConvertService(IService value)
        {
            return value as Service;
        }

        /// <summary>
        /// Follows the same null-on-mismatch rule, so a search item from another implementation
        /// comes out as null.
        /// </summary>
        public static TransactionSearchResultItem ConvertTransactionSearchResultItem(ITransactionSearchResultItem value)
        {
            return value as TransactionSearchResultItem;
        }

        public static TFSTransactionExtInfo ConvertTFSTransactionExtInfo(ITFSTransactionExtInfo value)
        {
            return value as TFSTransactionExtInfo;
        }

        public static TFSTransactionReceipt ConvertTFSTransactionReceipt(ITFSTransactionReceipt value)
        {
            return value as TFSTransactionReceipt;
        }

        public static TFSTransactionRow ConvertTFSTransactionRow(ITFSTransactionRow value)
        {
            return value as TFSTransactionRow;
        }

        public static ValidationDetail ConvertValidationDetail(IValidationDetail value)
        {
            return value as ValidationDetail;
        }
    }
}
