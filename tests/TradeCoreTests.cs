/*
 * Drives the trade-screen helpers through OrderScreen, a test subclass of the entrust view model
 * that records every property-change name and counts its sends. The tests read focus requests and
 * sends from that subclass instead of from a view. Several tests change static state: the stock
 * list, the current layout and the trade settings. The assembly attribute that disables parallel
 * runs keeps those tests apart, and the settings test resets its flags in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using COM.Layout;
using COM.Model;
using COM.TradeCore;
using COM.TradeCore.DatagridCore;
using COM.XmlOperate;
using DB.Database;
using Xunit;

namespace COM.Tests
{
    public class TradeCoreTests
    {
        /// <summary>
        /// An order screen as the app derives one: positive price and amount, a sender that counts its sends.
        /// </summary>
        private class OrderScreen : AsyncXHTYEntrustViewModel
        {
            /// <summary>
            /// Names are appended in raise order and duplicates are kept, so the assertions check
            /// exact sequences.
            /// </summary>
            public readonly List<string> Changed = new List<string>();
            public int Sent;

            public OrderScreen()
            {
                // The handler is attached in the constructor, so property changes made by an
                // object initializer are recorded as well.
                PropertyChanged += (sender, e) => Changed.Add(e.PropertyName);
            }

            public override bool CheckPrice(ref string result)
            {
                // The message is set before the check whatever its outcome, so it only matters
                // when false is returned.
                result = "价格必须大于0";
                return Price > 0;
            }

            public override bool CheckAmount(ref string result)
            {
                result = "数量必须大于0";
                return Amount > 0;
            }

            public override bool SendEntrust(out string result)
            {
                // The send always succeeds, and it only counts.
                Sent++;
                result = "委托成功";
                return true;
            }
        }

        /// <summary>
        /// The class is empty and only gives the generic checkable list a concrete row type.
        /// </summary>
        private class Row : ModelCheckBase
        {
        }

        [Fact]
        public void Input_check_reports_the_first_failure_and_moves_focus_there()
        {
            OrderScreen screen = new OrderScreen();
            string tip = string.Empty;
            // With every field empty, the first failure is the missing code, and FocusCode is
            // raised twice.
            Assert.False(CheckInputCore.CheckXHTYInput(screen, screen, ref tip));
            Assert.Equal("请输入证券代码", tip);
            Assert.Equal(new[] { "FocusCode", "FocusCode" }, screen.Changed);

            screen.StockCode = "600000";
            screen.Changed.Clear();
            // Once a code is set, the overridden CheckPrice runs next, and its message becomes the
            // tip.
            Assert.False(CheckInputCore.CheckXHTYInput(screen, screen, ref tip));
            Assert.Equal("价格必须大于0", tip);
            Assert.Equal(new[] { "FocusPrice", "FocusPrice" }, screen.Changed);

            screen.Price = 10.5m;
            screen.Amount = 100;
            screen.Changed.Clear();
            Assert.False(CheckInputCore.CheckXHTYInput(screen, screen, ref tip));
            Assert.Equal("交易账户不存在,请选择交易账户", tip);
            // With a valid price and amount, the account check fails, after focus has first gone
            // back to the code field.
            Assert.Equal(new[] { "FocusCode", "FocusCode", "FocusAccount", "FocusAccount" }, screen.Changed);

            screen.SelectAccount = new TradeAccountModel { TradeAccount = "A1" };
            screen.Changed.Clear();
            Assert.True(CheckInputCore.CheckXHTYInput(screen, screen, ref tip));
            // Even a passing check raises FocusCode twice.
            Assert.Equal(new[] { "FocusCode", "FocusCode" }, screen.Changed);
        }

        [Fact]
        public void Quick_amount_divides_the_maximum()
        {
            OrderScreen screen = new OrderScreen { MaxAmount = 1000 };
            // The argument divides MaxAmount: 1000 / 4 = 250. Passing "0" leaves the amount as it
            // was.
            screen.QuickAmountCmd.Execute("4");
            Assert.Equal(250, screen.Amount);
            screen.QuickAmountCmd.Execute("0");
            Assert.Equal(250, screen.Amount);
        }

        [Fact]
        public void Checkable_list_selects_all_inverts_and_clears()
        {
            DatagridCheckedBase<Row> list = new DatagridCheckedBase<Row> { LstData = new List<Row> { new Row(), new Row { IsChecked = true }, new Row() } };
            list.CmdSelect.Execute("1");
            Assert.All(list.LstData, row => Assert.True(row.IsChecked));
            list.LstData[0].IsChecked = false;
            // Passing "10" inverts each row: false, true, true becomes true, false, false.
            list.CmdSelect.Execute("10");
            Assert.Equal(new[] { true, false, false }, list.LstData.Select(row => row.IsChecked));
            list.CmdSelect.Execute("0");
            Assert.All(list.LstData, row => Assert.False(row.IsChecked));

            // No assertion follows; this passes as long as select-all on an empty list does not
            // throw.
            new DatagridCheckedBase<Row> { LstData = new List<Row>() }.CmdSelect.Execute("1");
        }

        [Fact]
        public void Quote_switches_to_the_intraday_panel_only_for_a_known_code()
        {
            Stock stock = new Stock { ProdCode = "600000" };
            // The stock stays in the global list after the test.
            Database.AllStockList.Add(stock);
            LayoutOperation.CurLayout.CurPanelId = 0;
            LayoutOperation.CurLayout.CurPluginId = 0;

            // An unknown code leaves both layout ids at 0.
            tradeQuoteDeal.Current.ToFenTime("999999");
            Assert.Equal(0, LayoutOperation.CurLayout.CurPanelId);
            Assert.Equal(0, LayoutOperation.CurLayout.CurPluginId);

            tradeQuoteDeal.Current.ToFenTime("600000");
            // The quote stock is the very instance found in the list, not a copy.
            Assert.Same(stock, Database.QuoteStock);
            Assert.Equal((int)LayoutOperation.PANELTYPE.FENSHI, LayoutOperation.CurLayout.CurPanelId);
            Assert.Equal(1003, LayoutOperation.CurLayout.CurPluginId);
        }

        [Fact]
        public async Task Multi_strategy_send_runs_the_sender_and_clear_follows_the_settings()
        {
            OrderScreen screen = new OrderScreen { Price = 10.5m, Amount = 100 };
            await SingleTradeCore.SendMultyEntrust(screen);
            Assert.Equal(1, screen.Sent);

            try
            {
                TradeSettings.IsClear = true;
                // With IsClear set, ClearData zeroes the price and keeps the amount, while
                // IsClearAmount zeroes the amount.
                Assert.True(screen.IsClearData());
                screen.ClearData();
                Assert.Equal(0m, screen.Price);
                Assert.Equal(100, screen.Amount);
                TradeSettings.IsClear = false;
                TradeSettings.IsClearAmount = true;
                screen.ClearData();
                Assert.Equal(0, screen.Amount);
            }
            finally
            {
                // The static flags are reset here so that later tests see the default settings.
                TradeSettings.IsClear = false;
                TradeSettings.IsClearAmount = false;
            }
        }

        [Fact]
        public void Limit_prices_and_amount_step_notify_the_view()
        {
            OrderScreen screen = new OrderScreen();
            screen.UpPrice = 11m;
            screen.DownPrice = 9m;
            screen.StepAmount = 10;
            // Only the three notifications are expected, in assignment order, because the screen
            // was built with no initializer.
            Assert.Equal(new[] { "UpPrice", "DownPrice", "StepAmount" }, screen.Changed);
        }
    }
}
