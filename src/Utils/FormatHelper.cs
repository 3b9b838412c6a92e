/*
 * Normalises a transaction id: null or empty input comes back unchanged, otherwise it is
 * optionally upper-cased and zero-padded to eight characters when StringUtility.IsDigit accepts
 * it.
 */
using System;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Utils
{
    public static class FormatHelper
    {
        public static string FormatTransactionId(string inputTransactionId, bool makeUppercase = true)
        {
            if (string.IsNullOrEmpty(inputTransactionId))
            {
                return inputTransactionId;
            }

            string transID = makeUppercase ? inputTransactionId.ToUpper() : inputTransactionId;

            if (StringUtility.IsDigit(transID))
                return transID.PadLeft(8, '0');
            return transID;
        }
    }
}
