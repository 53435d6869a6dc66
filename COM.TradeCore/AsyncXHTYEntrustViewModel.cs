/*
 * Adds a trading-account list and selection, an account check, an account focus pulse, and price
 * and amount step sizes to the async order-entry model. The class implements the account-aware
 * check and focus interfaces. Its SubmitTrade therefore reaches the SingleTradeCore overload that
 * runs code, price, amount and account validation before sending. Selecting a different account
 * calls the OnSelectAccountChange hook, giving subclasses a place to react.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using COM.Model;
using COM.XmlOperate;
using Eirt.SpotSale.CtrlContent;
using HSUCF.WPF.Core;

namespace COM.TradeCore
{
    /// <summary>
    /// 异步/停板委托
    /// </summary>
    public class AsyncXHTYEntrustViewModel : AsyncExEntrustViewModel, IXHTYCheckInput, IXHTYSetFocus
    {
        #region IXHTYSetFocus Members
        private bool focusAccount;
        public bool FocusAccount
        {
            get { return focusAccount; }
            set
            {
                if (focusAccount != value)
                {
                    focusAccount = value;
                    OnPropertyChanged("FocusAccount");
                }
            }
        }
        /// <summary>
        /// 可选账户
        /// </summary>
        public List<TradeAccountModel> LstAccount
        {
            get
            {
                // Kept through the base class's expression-keyed GetValue/SetValue rather than a
                // backing field.
                return GetValue(() => LstAccount);
            }
            set
            {
                SetValue(() => LstAccount, value);
            }
        }
        private TradeAccountModel selectAccount;
        /// <summary>
        /// 选择账户
        /// </summary>
        public TradeAccountModel SelectAccount
        {
            get { return selectAccount; }
            set
            {
                if (selectAccount != value)
                {
                    selectAccount = value;
                    // The hook runs after the new account is stored and before bindings are
                    // notified, so the hook reads the new value.
                    OnSelectAccountChange(value);
                    OnPropertyChanged("SelectAccount");
                }
            }
        }
        protected override void SubmitTrade(object obj)
        {
            // Here the static type of this is AsyncXHTYEntrustViewModel, so the overload taking
            // that type is chosen, and it validates input including the account.
            SingleTradeCore.SendSingleEntrust(this);
        }
        protected virtual void OnSelectAccountChange(TradeAccountModel model)
        {
        }
        public void SetTradeAccountFocus()
        {
            // Setting true then false raises two notifications; the view reacts to the true edge.
            // Resetting to false lets the next call fire again, because the setter ignores equal
            // values.
            this.FocusAccount = true;
            this.FocusAccount = false;
        }
        #endregion

        #region ICheckInput 成员
        public override bool CheckCode(ref string result)
        {
            // Only checks that a code is present. CheckPrice and CheckAmount are not overridden
            // here, and their base versions return false, so a subclass has to supply them.
            if (string.IsNullOrEmpty(this.StockCode))
            {
                // The message is read from the tip resource under the key CodeNotInput and handed
                // back through ref for the caller to display.
                result = IniOperate.GetContentStr(CNResource.LstTipBase, "CodeNotInput");
                return false;
            }
            return true;
        }

        public virtual bool CheckTradeAccount(ref string result)
        {
            // A null selection fails the account check.
            if (SelectAccount == null)
            {
                result = IniOperate.GetContentStr(CNResource.LstTipBase, "AccountNotExist");
                return false;
            }
            return true;
        }

        #endregion
        #region 设置变量
        /// <summary>
        /// Step sizes default to 1 until changed.
        /// </summary>
        private decimal stepPrice = 1m;
        /// <summary>
        /// 调整价幅度
        /// </summary>
        public decimal StepPrice
        {
            get { return stepPrice; }
            set
            {
                if (stepPrice != value)
                {
                    stepPrice = value;
                    OnPropertyChanged("StepPrice");
                }
            }
        }
        private int stepAmount = 1;
        /// <summary>
        /// 调整量幅度
        /// </summary>
        public int StepAmount
        {
            get { return stepAmount; }
            set
            {
                if (stepAmount != value)
                {
                    stepAmount = value;
                    OnPropertyChanged("StepAmount");
                }
            }
        }
        #endregion
    }
}
