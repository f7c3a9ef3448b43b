using Helpers;
using net.branovia.developer.Helpers;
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
            Assert.EndsWith("energy 4.95/5, exp 0, level 0", screen);
            Assert.Equal(4950, PlayerStateContainer.GetEnergy());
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
    }
}