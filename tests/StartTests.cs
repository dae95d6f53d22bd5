using Xunit;

namespace Tests
{
    public class StartTests : PlayerTest
    {
        [Fact]
        public void LaunchThenGoHomeShowsTheRooms()
        {
            string state = Run("wait 6", "click MainMenu GoToOneHome", "wait 2", "state");
            Assert.Contains("scene GameRoom:", state);
            Assert.Contains("Room 0", state);
            Assert.Contains("coins 20000", state);
            Assert.DoesNotContain("scene MainMenu:", state);
            Assert.DoesNotContain("Exception", state);
        }
    }
}
