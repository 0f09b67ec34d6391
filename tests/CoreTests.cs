/*
 * Runs checks of the game's helper code that need no store or social plug-in: the logo scene's
 * timed switch, the CryptorEngine string cipher, EncryptInt arithmetic, PlayerPrefsX array
 * storage, the JSON.ParseJSON reader and TinyXmlReader. Only the tests that load scenes or write
 * PlayerPrefs start with TestEnv.Fresh.
 */
using System.Collections;
using Encription;
using UnityEngine;
using Xunit;

public class CoreTests
{
	[Fact]
	public void LogoSceneLoadsTheLoadSceneAfterTwoSeconds()
	{
		TestEnv.Fresh();
		Engine.RegisterScene("Logo", () => new GameObject("Logo").AddComponent<GameLogo>());
		Engine.RegisterScene("Load", () => new GameObject("Loading"));
		Engine.LoadFirstScene("Logo");
		// The two frame counts bracket the switch: the scene is still Logo after 119 frames and is
		// Load by frame 121.
		Engine.Frames(119);
		Assert.Equal("Logo", Application.loadedLevelName);
		Engine.Frames(2);
		Assert.Equal("Load", Application.loadedLevelName);
		// After the switch the Logo object is no longer found active and the Loading object is.
		Assert.Null(Engine.FindActive("Logo"));
		Assert.NotNull(Engine.FindActive("Loading"));
	}

	[Fact]
	public void CryptorEngineRoundTripsAndTakesSpacesForPluses()
	{
		string plain = "{\"GUID\":\"abc\",\"NICKNAME\":\"좀비 헌터\"}";
		// The nickname's non-ASCII characters check that multibyte text survives both directions.
		string cipher = CryptorEngine.Encrypt(plain, true);
		Assert.NotEqual(plain, cipher);
		Assert.Equal(plain, CryptorEngine.Decrypt(cipher, true));
		// A form post turns '+' into ' '; Decrypt turns it back.
		Assert.Equal(plain, CryptorEngine.Decrypt(cipher.Replace("+", " "), true));
		// Empty input gives empty output rather than ciphertext.
		Assert.Equal("", CryptorEngine.Encrypt("", true));
	}

	[Fact]
	public void EncryptIntKeepsItsValueThroughArithmeticAndKeyChanges()
	{
		EncryptInt a = new EncryptInt(5);
		EncryptInt b = new EncryptInt(7);
		Assert.Equal(12, (int)(a + b));
		// Multiplication gives an EncryptInt whose encValue is the plain product, 5 × 7 = 35,
		// while the sum is read through the int conversion.
		Assert.Equal(35, (a * b).encValue);
		// After refreshKey is set, a value written to encValue must still read back as 9, and b
		// (7) < a (9) must hold.
		a.refreshKey = true;
		a.encValue = 9;
		Assert.Equal(9, (int)a);
		Assert.True(b < a);
		// A counter made without a value counts from zero, not from the fallback.
		EncryptInt count = new EncryptInt();
		count.exceptValue = -1;
		count++;
		Assert.Equal(1, (int)count);
	}

	[Fact]
	public void PlayerPrefsXPadsAShortIntArrayAndSavesIt()
	{
		TestEnv.Fresh();
		// Two values read back as four, padded with 0, and the stored string holds those four
		// entries separated by '|'.
		PlayerPrefsX.SetIntArray("k", 4, 7);
		Assert.Equal(new[] { 4, 7, 0, 0 }, PlayerPrefsX.GetIntArray("k", 0, 4));
		Assert.Equal("4|7|0|0", PlayerPrefs.GetString("k"));
		// An empty bool array is not saved, and a key never saved gives the default true repeated
		// to the requested length of 2.
		Assert.False(PlayerPrefsX.SetBoolArray("b"));
		Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("none", true, 2));
	}

	[Fact]
	public void JsonParserKeepsNestedObjectsAndArraysAsStrings()
	{
		// Scalars come back as strings, even the numbers 12 and 1; a nested object becomes a
		// Hashtable and an array an ArrayList.
		Hashtable hash = JSON.ParseJSON("{\"name\":\"Ripper\",\"nested\":{\"level\":12},\"list\":[1,\"two\"]}");
		Assert.Equal("Ripper", hash["name"]);
		Assert.Equal("12", ((Hashtable)hash["nested"])["level"]);
		ArrayList list = (ArrayList)hash["list"];
		Assert.Equal("1", list[0]);
		Assert.Equal("two", list[1]);
		Assert.Equal(3, hash.Count);
		// Objects in an array, a nested object last, and an escaped quote inside a string.
		hash = JSON.ParseJSON("{\"rows\":[{\"a\":\"1\"},{\"b\":\"2\"}],\"say\":\"a \\\"b\\\" c\",\"last\":{\"c\":\"3\"}}");
		Assert.Equal(2, ((ArrayList)hash["rows"]).Count);
		// The escaped quotes are kept with their backslashes.
		Assert.Equal("a \\\"b\\\" c", hash["say"]);
		Assert.Equal("3", ((Hashtable)hash["last"])["c"]);
		// The count of 3 shows that neither the array of objects, the escaped string nor the
		// trailing nested object took in a neighbouring key.
		Assert.Equal(3, hash.Count);
	}

	[Fact]
	public void TinyXmlReaderStopsAtTheEndingTag()
	{
		TinyXmlReader reader = new TinyXmlReader("<list><item> a </item><item>b</item></list><after>c</after>");
		int count = 0;
		// Read("list") keeps returning true only until the closing list tag, so the after element
		// is never reached and the two item tags are counted.
		while (reader.Read("list"))
			if (reader.isOpeningTag && reader.tagName == "item") count++;
		Assert.Equal(2, count);
		// The reader stops on the closing list tag, which is why tagName is list and isOpeningTag
		// is false.
		Assert.Equal("list", reader.tagName);
		Assert.False(reader.isOpeningTag);
	}
}
