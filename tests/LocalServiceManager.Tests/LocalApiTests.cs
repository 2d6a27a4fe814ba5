using Xunit;

namespace LocalServiceManager.Tests
{
    [Collection("Program")]
    public class LocalApiTests
    {
        private readonly ProgramFixture program;

        public LocalApiTests(ProgramFixture program) { this.program = program; }

        [Fact]
        public void PingAnswersTrueOnBothRoutes()
        {
            Assert.Equal("true", program.Post("Ping").Content.ReadAsStringAsync().Result);
            Assert.Equal("true", program.Post("LSM/Ping").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void GetWorkStationIdAnswersTheMachineName()
        {
            Assert.Equal("\"" + System.Environment.MachineName + "\"", program.Post("LSM/GetWorkStationId").Content.ReadAsStringAsync().Result);
        }
    }
}
