/*
 * Checks the integer version encoding used to compare the app's version with the server's
 * UpdateModel.versionCode.
 */
using AndroidScreenCast;
using AndroidScreenCast.ServerComm;
using Xunit;

namespace AndroidScreenCast.Tests
{
    public class AppUtilityTests
    {
        [Theory]
        [InlineData("1.2.3.0", 10203)]
        [InlineData("1.100.3", 19903)]
        [InlineData("1.x.3", 10003)]
        public void VersionToInt_PadsEachPartToTwoDigits_CapsAt99_AndCountsNonNumbersAsZero(string version, int expected)
        {
            Assert.Equal(expected, AppUtility.VersionToInt(version));
        }

        [Fact]
        public void AppVersionToServerVersion_PadsMinorAndBuildOnly()
        {
            Assert.Equal("1.02.03", AppUtility.AppVersionToServerVersion("1.2.3.0"));
        }

        [Fact]
        public void HasUpdate_OnlyWhenTheServerVersionIsAboveTheAppVersion()
        {
            // Only relative codes are used, so the test holds for whatever AppVersion is.
            var appCode = AppUtility.VersionToInt(AppUtility.AppVersion);

            Assert.True(AppUtility.HasUpdate(new UpdateModel { versionCode = appCode + 1 }));
            Assert.False(AppUtility.HasUpdate(new UpdateModel { versionCode = appCode }));
        }
    }
}
