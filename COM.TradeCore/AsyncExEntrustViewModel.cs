/*
 * Extends the base order-entry model with a quick-quantity command and bindable up price, down
 * price, available funds and maximum buy quantity. The command takes a divisor as its parameter,
 * divides MaxAmount by it and writes the result to the inherited Amount. Amount's setter then runs
 * OnAmountChange and raises its notification. MaxAmount must therefore be filled before the
 * command is used, or the quantity comes out as zero.
 */
using System;
using COM.Model;

namespace COM.TradeCore
{
    /// <summary>
    /// 异步交易类
    /// </summary>
    public class AsyncExEntrustViewModel : EntrustViewModel
    {
        private UserCommand quickAmountCmd;
        /// <summary>
        /// 快速委托数
        /// </summary>
        public UserCommand QuickAmountCmd
        {
            get
            {
                if (quickAmountCmd == null)
                {
                    // Created on first read; every later read returns the same command instance.
                    quickAmountCmd = new UserCommand(QuickAmount);
                }
                return quickAmountCmd;
            }
        }
        #region 快速委托
        private void QuickAmount(object obj)
        {
            // The parameter goes through ToString and Convert.ToInt32, so a null parameter throws
            // NullReferenceException and non-numeric text throws FormatException.
            int quickDivide = Convert.ToInt32(obj.ToString());
            // A zero divisor returns early so the division below cannot throw
            // DivideByZeroException.
            if (quickDivide == 0)
            {
                return;
            }
            // Integer division truncates: maxAmount 1000 with parameter 3 gives Amount 333.
            this.Amount = maxAmount / quickDivide;
        }
        #endregion
        private decimal upprice;
        public decimal UpPrice
        {
            get { return upprice; }
            set
            {
                if (upprice != value)
                {
                    upprice = value;
                    OnPropertyChanged("UpPrice");
                }
            }
        }
        private decimal downPrice;
        public decimal DownPrice
        {
            get { return downPrice; }
            set
            {
                if (downPrice != value)
                {
                    downPrice = value;
                    OnPropertyChanged("DownPrice");
                }
            }
        }
        private decimal fund;
        /// <summary>
        /// 可用资金
        /// </summary>
        public decimal Fund
        {
            get { return fund; }
            set
            {
                if (fund != value)
                {
                    fund = value;
                    OnPropertyChanged("Fund");
                }
            }
        }
        /// <summary>
        /// Read directly by QuickAmount as the dividend.
        /// </summary>
        private int maxAmount;
        /// <summary>
        /// 最大买入数
        /// </summary>
        public int MaxAmount
        {
            get { return maxAmount; }
            set
            {
                if (maxAmount != value)
                {
                    maxAmount = value;
                    OnPropertyChanged("MaxAmount");
                }
            }
        }
    }
}
