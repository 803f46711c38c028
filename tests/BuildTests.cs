using Xunit;

namespace VELVEMEX.Tests
{
    public class BuildTests
    {
        [Fact]
        public void SerializationEventArgsKeepsFileName()
        {
            var e = new VELVEMEX.SerializationEventArgs(null, null, "a.shape");
            Assert.Equal("a.shape", e.FileName);
        }
    }
}
