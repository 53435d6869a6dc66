/*
 * Base view model for one order entry, holding code, name, price, formatted price and amount. It
 * implements the check, send and focus interfaces used by CheckInputCore and SingleTradeCore. The
 * code, price and amount setters call virtual hooks, and the submit command passes the model to
 * SingleTradeCore. What happens after a send is read from TradeSettings: confirmation, result box,
 * clearing and refresh. The base checks all fail and SendEntrust reports failure, so derived
 * classes override them to submit anything.
 */
using COM.Model;
using COM.XmlOperate;
using HSUCF.WPF.Core;

namespace COM.TradeCore
{
    /// <summary>
    /// 交易基类
    /// </summary>
    public class EntrustViewModel : ViewModelBase, ICheckInput, ISendEntrust, ISetTradeFocus
    {
        /// <summary>
        /// Plain property with no change notification, so a bound view does not see updates to it.
        /// </summary>
        private string strCodeError;
        public string StrCodeError
        {
            get { return strCodeError; }
            set { strCodeError = value; }
        }
        /// <summary>
        /// The focus flags are pulsed by the SetXxxFocus methods rather than held true.
        /// </summary>
        private bool focusCode;
        /// <summary>
        /// 代码输入框焦点
        /// </summary>
        public bool FocusCode
        {
            get { return focusCode; }
            set
            {
                if (focusCode != value)
                {
                    focusCode = value;
                    OnPropertyChanged("FocusCode");
                }
            }
        }
        private bool focusAmount;
        /// <summary>
        /// 数量输入框焦点
        /// </summary>
        public bool FocusAmount
        {
            get { return focusAmount; }
            set
            {
                if (focusAmount != value)
                {
                    focusAmount = value;
                    OnPropertyChanged("FocusAmount");
                }
            }
        }
        private bool focusPrice;
        /// <summary>
        /// 价格输入框焦点
        /// </summary>
        public bool FocusPrice
        {
            get { return focusPrice; }
            set
            {
                if (focusPrice != value)
                {
                    focusPrice = value;
                    OnPropertyChanged("FocusPrice");
                }
            }
        }
        private string stockCode;
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode
        {
            get { return stockCode; }
            set
            {
                if (stockCode != value)
                {
                    stockCode = value;
                    // The hook runs only on a real change, but the notification below runs on
                    // every set, so re-entering the same code still refreshes bindings.
                    OnStockCodeChange(value);
                }
                OnPropertyChanged("StockCode");
            }
        }
        private string stockName;
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName
        {
            get { return stockName; }
            set
            {
                if (stockName != value)
                {
                    stockName = value;
                    OnPropertyChanged("StockName");
                }
            }
        }
        private decimal price;
        /// <summary>
        /// 证券价格
        /// </summary>
        public decimal Price
        {
            get { return price; }
            set
            {
                if (price != value)
                {
                    price = value;
                    // The hook runs after the new price is stored and before the notification.
                    OnPriceChange(value);
                    OnPropertyChanged("Price");
                }
            }
        }
        
        private string formatPrice;
        /// <summary>
        /// 格式化后的价格
        /// </summary>
        public string FormatPrice
        {
            get { return formatPrice; }
            set
            {
                // Not derived from Price in this class; it has to be set separately.
                if (formatPrice == value) return;
                formatPrice = value;
                OnPropertyChanged("FormatPrice");
            }
        }

        private int amount;
        /// <summary>
        /// 委托数量
        /// </summary>
        public int Amount
        {
            get { return amount; }
            set
            {
                if (amount != value)
                {
                    amount = value;
                    // The hook takes decimal, so the int amount is widened when passed.
                    OnAmountChange(value);
                    OnPropertyChanged("Amount");
                }
            }
        }

        private UserCommand submitTradeCmd;
        /// <summary>
        /// 提交委托的命令
        /// </summary>
        public UserCommand SubmitTradeCmd
        {
            get
            {
                if (submitTradeCmd == null)
                {
                    // The command is created once on first read.
                    submitTradeCmd = new UserCommand(SubmitTrade);
                }
                return submitTradeCmd;
            }
        }

        protected virtual void OnStockCodeChange(string code)
        {
        }

        protected virtual void OnPriceChange(decimal value)
        {
        }

        protected virtual void OnAmountChange(decimal value)
        {

        }

        protected virtual void SubmitTrade(object obj)
        {
            // Here this has static type EntrustViewModel, so the ISendEntrust overload runs with
            // no input validation; AsyncXHTYEntrustViewModel overrides this to reach the
            // validating overload.
            SingleTradeCore.SendSingleEntrust(this);
        }

        #region ISendEntrust 成员
        /// <summary>
        /// 提交后是否显示提示信息框
        /// </summary>
        /// <returns></returns>
        public virtual bool IsShowMsg()
        {
            // Controls whether a Yes/No confirmation with GetMsg's text is shown before sending.
            return TradeSettings.SumbitEntrustInfo;
        }

        /// <summary>
        /// 初始化提示信息框
        /// </summary>
        /// <returns></returns>
        public virtual string GetMsg()
        {
            return string.Empty;
        }

        /// <summary>
        /// 发送指令
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public virtual bool SendEntrust(out string result)
        {
            // Returns false with the text virtual. The ISendEntrust overload of SendSingleEntrust
            // appends a non-empty result like this under GetResultStr in the result box.
            result = "virtual";
            return false;
        }

        /// <summary>
        /// 是否提交回执信息
        /// </summary>
        /// <returns></returns>
        public virtual bool IsShowResult()
        {
            return TradeSettings.DisplayResult;
        }

        /// <summary>
        /// 是否清除输入的信息
        /// </summary>
        /// <returns></returns>
        public virtual bool IsClearData()
        {
            // True if either clear option is on; ClearData then decides which fields to reset.
            return TradeSettings.IsClear || TradeSettings.IsClearAmount;
        }
        /// <summary>
        /// 清空输入数据
        /// </summary>
        public virtual void ClearData()
        {
            // Runs from SingleTradeCore's background task, so these setters raise OnPriceChange,
            // OnAmountChange and their notifications off the UI thread, and only when the value
            // was nonzero.
            if (TradeSettings.IsClear)
            {
                Price = 0;
            }
            if (TradeSettings.IsClearAmount)
            {
                Amount = 0;
            }
        }

        /// <summary>
        /// 是否刷新相应的数据
        /// </summary>
        /// <returns></returns>
        public virtual bool IsRefresh()
        {
            // When true, the send path calls RefreshCurrent after sending and any clearing.
            return TradeSettings.IsRefresh;
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public virtual void RefreshCurrent()
        {

        }

        #endregion

        #region ICheckInput 成员

        /// <summary>
        /// 检查代码
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckCode(ref string result)
        {
            // The base checks fail, so CheckInputCore stops at the code check and focuses the code
            // box unless a subclass overrides them.
            return false;
        }
        /// <summary>
        /// 检查价格
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckPrice(ref string result)
        {
            return false;
        }
        /// <summary>
        /// 检查数量
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckAmount(ref string result)
        {
            return false;
        }

        #endregion

        #region ISetTradeFocus 成员

        public void SetCodeFocus()
        {
            // True then false raises two notifications, and the reset lets the next pulse fire
            // again because the setter skips equal values.
            this.FocusCode = true;
            this.FocusCode = false;
        }

        public void SetAmountFocus()
        {
            this.FocusAmount = true;
            this.FocusAmount = false;
        }

        public void SetPriceFocus()
        {
            this.FocusPrice = true;
            this.FocusPrice = false;
        }

        #endregion

        public virtual void SetBusy(bool isBusy)
        {
            // Sets the shared busy flag of LoadingHelper.
            LoadingHelper.IsBusy = isBusy;
        }


        public virtual string GetResultStr()
        {
            // An empty string makes the result box show only the send result line.
            return string.Empty;
        }
    }
}
