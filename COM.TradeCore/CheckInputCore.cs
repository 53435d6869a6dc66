/*
 * Validates order input in a fixed order: code, then price, then amount, and optionally the
 * trading account last. It stops at the first failure, moves focus to the failing field and leaves
 * its message in the ref string.
 */
namespace COM.TradeCore
{
    public class CheckInputCore
    {
        public static bool CheckInput(ICheckInput checker, ISetTradeFocus focuser, ref string str)
        {
            if (!checker.CheckCode(ref str))
            {
                focuser.SetCodeFocus();
                return false;
            }
            if (!checker.CheckPrice(ref str))
            {
                focuser.SetPriceFocus();
                return false;
            }
            if (!checker.CheckAmount(ref str))
            {
                focuser.SetAmountFocus();
                return false;
            }
            // When every check passes, focus goes back to the code box.
            focuser.SetCodeFocus();
            return true;
        }
        public static bool CheckXHTYInput(IXHTYCheckInput checker, IXHTYSetFocus focuser, ref string str)
        {
            // The account is checked only after the base checks pass. By then CheckInput has
            // already pulsed code focus.
            if (CheckInput(checker, focuser, ref str))
            {
                if (!checker.CheckTradeAccount(ref str))
                {
                    focuser.SetTradeAccountFocus();
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
