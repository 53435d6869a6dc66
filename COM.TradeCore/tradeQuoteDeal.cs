/*
 * Lazily created shared instance that points the quote view at a stock code. It looks the code up
 * in Database.AllStockList and stores the match, or null, as Database.QuoteStock. It then switches
 * the current layout's panel and plugin ids only when a stock was found.
 */
using COM.Layout;
using COM.Model;
using DB.Database;
using System;
using System.Collections.Generic;

namespace COM.TradeCore
{
    public class tradeQuoteDeal
    {
        private static tradeQuoteDeal m_context;

        public List<string> codeList = new List<string>();

        /// <summary>
        /// 获取当前实例
        /// </summary>
        public static tradeQuoteDeal Current
        {
            get
            {
                // Created on first access and reused afterwards.
                if (m_context == null)
                    m_context = new tradeQuoteDeal();
                return m_context;
            }
        }

        public void ToFenTime(string stockCode)
        {
            Stock CurStock = null;
            // The first stock whose ProdCode equals the code wins; an empty code or a null list
            // leaves CurStock null.
            if (stockCode != string.Empty && Database.AllStockList != null)
            {
                foreach (Stock stock in Database.AllStockList)
                    if (stock.ProdCode == stockCode)
                    {
                        CurStock = stock;
                        break;
                    }
            }
            // Assigned even when nothing matched, which sets QuoteStock to null.
            Database.QuoteStock = CurStock;
            if (Database.QuoteStock != null && Database.QuoteStock.ProdCode != "")
            {
                // The panel id comes from the FENSHI enum value; it and plugin id 1003 are set
                // only for a found stock with a non-empty code.
                LayoutOperation.CurLayout.CurPanelId = Convert.ToInt32(LayoutOperation.PANELTYPE.FENSHI);
                LayoutOperation.CurLayout.CurPluginId = 1003;
            }
        }
    }
}
