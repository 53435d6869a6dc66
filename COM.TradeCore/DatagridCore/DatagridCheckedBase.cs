/*
 * Base view model for a grid of checkable rows. A select command sets, inverts or clears IsChecked
 * on every row. A submit command passes the model to SingleTradeCore's ISendEntrust overload
 * without input validation. IsShowMsg returns true, so that path calls GetMsg for a confirmation.
 * GetMsg, SendEntrust, SetBusy and GetResultStr throw NotImplementedException here, so subclasses
 * override them before submitting. Clearing and refresh are switched off by the fixed flags.
 */
using System.Collections.Generic;
using System.Windows;
using COM.Model;
using HSUCF.WPF.Core;

namespace COM.TradeCore.DatagridCore
{
    /// <summary>
    /// T is limited to ModelCheckBase so every row exposes IsChecked.
    /// </summary>
    public class DatagridCheckedBase<T> : ViewModelBase, ISendEntrust where T : ModelCheckBase
    {
        private List<T> lstData;

        /// <summary>
        /// 列表数据
        /// </summary>
        public List<T> LstData
        {
            get { return lstData; }
            set
            {
                // The comparison is by reference: assigning the same list instance raises no
                // notification, and edits inside the list are not announced by this setter.
                if (lstData == value) return;
                lstData = value;
                OnPropertyChanged("LstData");
            }
        }

        private RelayCommand<int> cmdSelect;

        /// <summary>
        /// 选择
        /// </summary>
        public RelayCommand<int> CmdSelect
        {
            // The command is created on first read and reused afterwards.
            get { return cmdSelect ?? (cmdSelect = new RelayCommand<int>(SelectLst)); }
        }

        private RelayCommand<object> cmdSubmit;

        /// <summary>
        /// 委托命令
        /// </summary>
        public RelayCommand<object> CmdSubmit
        {
            get { return cmdSubmit ?? (cmdSubmit = new RelayCommand<object>(SubmitEntrust)); }
        }

        private void SelectLst(int obj)
        {
            // A null or empty list makes every selection code a no-op.
            if (lstData == null || lstData.Count < 1)
            {
                return;
            }
            // The codes are 1 to select all, 10 to invert and 0 to clear; any other value does
            // nothing.
            switch (obj)
            {
                    //全选
                case 1:
                    SelectAll();
                    break;
                    //反选
                case 10:
                    ReverseAll();
                    break;
                    //清空选择
                case 0:
                    ClearAll();
                    break;
            }
        }

        private void SelectAll()
        {
            // CheckLst repeats the empty-list guard, so these helpers also return early when
            // called on their own.
            if (!CheckLst()) return;
            foreach (var item in lstData)
                item.IsChecked = true;
        }

        private void ReverseAll()
        {
            if (!CheckLst()) return;
            foreach (var item in lstData)
                item.IsChecked = !item.IsChecked;
        }

        private void ClearAll()
        {
            if (!CheckLst()) return;
            foreach (var item in lstData)
                item.IsChecked = false;
        }

        private void SubmitEntrust(object obj)
        {
            // The ISendEntrust overload skips code, price and amount checks and goes straight to
            // the confirmation and the background send.
            SingleTradeCore.SendSingleEntrust(this);
        }

        private bool CheckLst()
        {
            if (lstData == null || lstData.Count < 1)
            {
                return false;
            }
            return true;
        }

        #region ISendEntrust 成员

        public virtual string GetMsg()
        {
            throw new System.NotImplementedException();
        }

        public virtual bool SendEntrust(out string result)
        {
            throw new System.NotImplementedException();
        }

        public virtual void SetBusy(bool isBusy)
        {
            throw new System.NotImplementedException();
        }

        public virtual string GetResultStr()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Fixed at true instead of reading TradeSettings, so a confirmation and a result box
        /// always appear for grid submissions.
        /// </summary>
        public bool IsShowMsg()
        {
            return true;
        }

        public bool IsShowResult()
        {
            return true;
        }

        /// <summary>
        /// Because this returns false and IsRefresh returns false, the send path never calls
        /// ClearData or RefreshCurrent for this class.
        /// </summary>
        public bool IsClearData()
        {
            return false;
        }

        public void ClearData()
        {
        }

        public bool IsRefresh()
        {
            return false;
        }

        public void RefreshCurrent()
        {

        }

        #endregion
    }
}
