using Xunit;

namespace Tests
{
    public class PictureSplitTests
    {
        [Fact]
        public void TestAnswersFixedValues()
        {
            Assert.Equal("A=1|B=2|C=3|D=4", new PictureSplit.PictureSplit().AME_Function(" Function = Test |X=1"));
        }

        [Fact]
        public void UnknownOrMissingFunctionComesBackUnchanged()
        {
            PictureSplit.PictureSplit plugIn = new PictureSplit.PictureSplit();
            Assert.Equal("Function=Other|X=1", plugIn.AME_Function("Function=Other|X=1"));
            Assert.Equal("X=1", plugIn.AME_Function("X=1"));
        }
    }
}
