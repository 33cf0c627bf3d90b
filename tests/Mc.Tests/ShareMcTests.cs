/*
 * Checks the shared message layer: a Dto_Complex carrying a serialized mail body plus key/value
 * pairs survives a serialize round trip, LibInit registers the shared error and logic codes so
 * that lookups by value return them, and absent keys read back as null.
 */
using Com.Dorvilio.Model;
using Rycommon.BaseType.InheritEnum;
using Share_mc;
using Share_mc.Protocol;
using Xunit;

namespace Mc.Tests
{
    public class ShareMcTests
    {
        [Fact]
        public void ComplexCarriesBodyAndPairsThroughPrecompiledSerializer()
        {
            var mail = new McProtobufMessage.DtoMail { Id = 7, SenderNickName = "甲", GoldCount = 30 };
            var complex = new Dto_Complex { bodyMessage = McProtobufSerializer.Serialize(mail) };
            // AppendData returns the complex, so pairs chain; the count is stored as the string
            // "5" and comes back as the int 5 through GetInt.
            complex.AppendData("count", "5").AppendData("name", "魔方");

            var read = McProtobufSerializer.DeSerialize<Dto_Complex>(McProtobufSerializer.Serialize(complex));

            var body = read.GetMessage<McProtobufMessage.DtoMail>();
            Assert.Equal(7, body.Id);
            Assert.Equal("甲", body.SenderNickName);
            Assert.Equal(30, body.GoldCount);
            Assert.Equal(5, read.GetInt("count"));
            Assert.Equal("魔方", read.GetString("name"));
        }

        [Fact]
        public void LibInitRegistersShareMcCodes()
        {
            RyShareMcStart.LibInit();

            Assert.Equal(0, RyErrorCode.Common_Success.Value);
            Assert.Equal("账号不存在", RyUshortEnum.GetInstance<RyErrorCode>(McErrorCode.LOGIN_ACCOUNT_DONT_EXIST.Value).EnumValueExplain);
            // Assert.Same shows that the lookup by value returns the registered instance itself,
            // not an equal copy.
            Assert.Same(McLogicCode.Login_Login, RyUshortEnum.GetInstance<RyLogicCode>(McLogicCode.Login_Login.Value));
            Assert.Equal(20, McModuleCode.RuntimeFightPrepare.Value);
        }

        [Fact]
        public void MissingPairReadsAsNull()
        {
            var read = McProtobufSerializer.DeSerialize<Dto_Complex>(McProtobufSerializer.Serialize(new Dto_Complex()));

            // Absent keys give null from both getters rather than a default value.
            Assert.Null(read.GetInt("absent"));
            Assert.Null(read.GetString("absent"));
        }
    }
}
