/*
 * An operator entry in GlobalData.OperatorList; the tests expect a repeated login to update its
 * entry instead of adding one.
 */
namespace COM.Model
{
    /// <summary>
    /// 登录过的操作员
    /// </summary>
    public class Operator
    {
        public string Account { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public string Token { get; set; }

        public string DisplayName { get; set; }
    }
}
