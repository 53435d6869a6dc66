namespace COM.TradeCore
{
    /// <summary>
    /// 输入检查接口
    /// </summary>
    public interface ICheckInput
    {
        /// <summary>
        /// 检查代码
        /// </summary>
        /// <returns></returns>
        bool CheckCode(ref string result);

        /// <summary>
        /// 检查价格
        /// </summary>
        /// <returns></returns>
        bool CheckPrice(ref string result);

        /// <summary>
        /// 检查数量
        /// </summary>
        /// <returns></returns>
        bool CheckAmount(ref string result);
    }

    /// <summary>
    /// 提交数据接口
    /// </summary>
    public interface ISendEntrust
    {
        /// <summary>
        /// 提交后是否显示提示信息框
        /// </summary>
        /// <returns></returns>
        bool IsShowMsg();

        /// <summary>
        /// 初始化提示信息框
        /// </summary>
        /// <returns></returns>
        string GetMsg();

        /// <summary>
        /// 发送指令
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        bool SendEntrust(out string result);

        /// <summary>
        /// 提交时是否忙碌
        /// </summary>
        /// <param name="isBusy"></param>
        void SetBusy(bool isBusy);

        /// <summary>
        /// 是否提交回执信息
        /// </summary>
        /// <returns></returns>
        bool IsShowResult();

        /// <summary>
        /// 初始化回执信息
        /// </summary>
        /// <returns></returns>
        string GetResultStr();

        /// <summary>
        /// 是否清除输入的信息
        /// </summary>
        /// <returns></returns>
        bool IsClearData();

        /// <summary>
        /// 清空输入数据
        /// </summary>
        void ClearData();

        /// <summary>
        /// 是否刷新相应的数据
        /// </summary>
        /// <returns></returns>
        bool IsRefresh();

        /// <summary>
        /// 刷新数据
        /// </summary>
        void RefreshCurrent();

    }

    /// <summary>
    /// 设置交易数据焦点的方法
    /// </summary>
    public interface ISetTradeFocus
    {
        /// <summary>
        /// 设置代码输入框焦点
        /// </summary>
        void SetCodeFocus();

        /// <summary>
        /// 设置输入框数据焦点
        /// </summary>
        void SetAmountFocus();

        /// <summary>
        /// 设置价格输入框焦点
        /// </summary>
        void SetPriceFocus();
    }

    /// <summary>
    /// 账户验证接口
    /// </summary>
    public interface IXHTYCheckInput : ICheckInput
    {
        /// <summary>
        /// 验证账户输入
        /// </summary>
        bool CheckTradeAccount(ref string result);
    }

    /// <summary>
    /// 设置账户焦点接口
    /// </summary>
    public interface IXHTYSetFocus :ISetTradeFocus
    {
        /// <summary>
        /// 设置账户建议输入框焦点
        /// </summary>
        void SetTradeAccountFocus();
    }
}
