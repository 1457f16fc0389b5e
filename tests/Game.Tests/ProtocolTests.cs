using System.Reflection;
using DorteRia.Encrypt;
using DorteRia.Networks;
using DorteRia.Util;
using Xunit;

// The rules under the jobs that the player's output can't show: the protocol's keys, the local save
// encryption and the number texts.
public class ProtocolTests
{
	[Fact]
	public void TheServersSignedKeyOpensWithTheClientsKeyAndSealsWhatTheServerReads()
	{
		string userKey = (string)typeof(c_xml).GetField("USER_KEY", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		string networkKey = c_Encrypted_3DES.DecryptString(GameRun.Server.SignedKey, false, userKey);
		Assert.Equal(GameRun.Server.NetworkKey, networkKey);
		string param = c_Encrypted_3DES.EncryptString("{\"score\":\"50\"}", false, networkKey);
		Assert.Equal("{\"score\":\"50\"}", GameServer.Crypto.Decrypt(param, networkKey));
	}

	[Fact]
	public void ASaveFileReadsBackWithItsKeyAndNotWithAnother()
	{
		string saved = DataEncryption.EncryptString("<user coin=\"10000\"/>", "device-1");
		Assert.Equal("<user coin=\"10000\"/>", DataEncryption.DecryptString(saved, "device-1"));
		Assert.NotEqual(saved, DataEncryption.EncryptString("<user coin=\"10000\"/>", "device-1"));
		Assert.Empty(DataEncryption.DecryptString(saved, "device-2"));
	}

	[Fact]
	public void CountsAreShownWithThousandsGrouped()
	{
		Assert.Equal("1,234,567", c_util.SetCommaText(1234567));
	}
}
