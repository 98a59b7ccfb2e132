/*
 * Exposes an account's plugin through IPlugin2, building the plugin form first and then a template
 * form that hosts it. Start, stop and count resets are passed straight to the plugin form.
 */
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmBangladeshypCom FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            this.Account = account;

            // 플러그인 폼 생성
            this.FrmPlugin = new FrmBangladeshypCom(account, frmMenu);

            // 기본 폼 템플릿 생성
            this.FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        // 플러그인의 폼 이름
        public string Name()
        {
            // The name joins the account code and id with a short string produced by Module1.SERT.
            return Account.Code + Module1.SERT("캬", 1337970301) + Account.Id;
        }

        // 플러그인 화면을 출력하여 반환
        public FrmTemplate PluginForm()
        {
            return FrmTemplate;
        }

        // 플러그인 시작
        public async Task Start()
        {
            FrmPlugin.Start();
        }

        // 플러그인 종료
        public void Stop()
        {
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }

    }
}
