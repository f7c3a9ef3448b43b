using System.Linq;
using Helpers;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model.Data;
using Xunit;

namespace Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void NewGameStartsInRoom1WithAFullNewPlayerAskedForALook()
        {
            string screen = Run("show");

            Assert.StartsWith("scene Room1", screen);
            Assert.Contains("dialogs: PlayerViewDialog(Clone)", screen);
            Assert.EndsWith("player: cash 100$, bank 0$, health 5/5, food 5/5, energy 5/5, exp 0, level 0", screen);
            Assert.Equal(PlayerStateContainer.GetMaxHealth(), PlayerStateContainer.GetHealth());
        }

        [Fact]
        public void SecondStartContinuesTheSavedGame()
        {
            Run("click _okButton");
            Run("call CommonScene.ChangeScene Shop");

            Restart();

            string screen = Run("show");
            Assert.Contains("dialogs: \n", screen.Replace("\r", string.Empty));
            Assert.EndsWith("energy 5/5, exp 0, level 0", screen);
        }

        [Fact]
        public void QuittingKeepsTheLastSaveWhileOlderOnesAreStillBeingWritten()
        {
            for (int i = 1; i <= 2000; i++)
            {
                PlayerStateContainer.AddCashMoney(1);
            }
            // The writer takes the queued saves within 100 ms and spends a while on them.
            System.Threading.Thread.Sleep(150);
            PlayerStateContainer.AddCashMoney(1);

            Restart();

            Assert.Equal(2101, PlayerStateContainer.GetCashMoney());
        }

        [Fact]
        public void PausingReturnsOnlyWhenTheSavesTheWriterIsRunningAreOnDisk()
        {
            long CashOnDisk() => DataHelper.Instance.GetComponent<SimpleSQL.SimpleSQLManager>().Table<HashedLong>().Where(l => l.PrefName == "player_state_cash_money").Select(l => l.Value).FirstOrDefault();
            PlayerStateContainer.AddCashMoney(1);
            // Once that save is on disk the writer sleeps 100 ms, then takes all the saves below
            // at once and spends a while on them.
            while (CashOnDisk() != 101)
            {
                System.Threading.Thread.Sleep(1);
            }
            for (int i = 1; i <= 2000; i++)
            {
                PlayerStateContainer.AddCashMoney(1);
            }
            System.Threading.Thread.Sleep(150);

            // The app loses focus, as on a device before it is paused.
            typeof(DataHelper).GetMethod("OnApplicationFocus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(DataHelper.Instance, new object[] { false });

            Assert.Equal(2101, CashOnDisk());
        }
    }
}