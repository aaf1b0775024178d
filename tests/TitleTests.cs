using System.Linq;
using ExitGames.Client.Photon;
using ServerStandIn;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void LogInSendsTheAccountEncryptedAndEntersTheMenu()
	{
		ToTitle();
		LogIn("someone@example.com", "secret12");
		Host.Server(1, false);
		// Single fails the test unless exactly one operation with code 1 went out, so a duplicate
		// send is caught too.
		GameServer.Operation op = GameServer.Received.Single(o => o.Code == 1);
		Assert.True(op.Encrypted);
		// Values are compared in the order the parameter collection yields them: account,
		// password, the version string and a trailing 1.
		Assert.Equal(new object[] { "someone@example.com", "secret12", "v1.63", 1 }, op.Parameters.Values.ToArray());
		Host.Server(3, 1000);
		Host.Server(2, "Captain", "token", 7, 1, false);
		// The wait lets the scene change happen before the output is searched for it.
		Host.Wait(4);
		Assert.Contains("[scene] Menu", output);
		Wars_LanguageData dialogue = GameObject.FindWithTag("Dialogue").GetComponent<Wars_LanguageData>();
		// The four values of the reply with code 2 must land in the dialogue object's fields, read
		// back here in the order they were sent.
		Assert.Equal(new object[] { "Captain", "token", 7, 1 }, new object[] { dialogue.playerName, dialogue.acesseToken, dialogue.number, dialogue.task });
	}

	/// <summary>
	/// Each row pairs a faulty email or password with the number of the message box it must raise.
	/// </summary>
	[Theory]
	[InlineData("", "secret12", 0)]
	[InlineData("someone@example.com", "", 1)]
	[InlineData("someone@", "secret12", 3)]
	[InlineData("someone@example.com", "abc", 4)]
	[InlineData("someone@example.com", "secret 12", 6)]
	public void LogInFieldChecksShowTheirMessageAndSendNothing(string email, string password, int message)
	{
		ToTitle();
		LogIn(email, password);
		Host.Wait(1);
		Assert.True(Box(message));
		// A null address shows that no connection was attempted, not only that no operation was
		// sent.
		Assert.Null(GameServer.Address);
		Assert.Empty(GameServer.Received);
	}

	[Fact]
	public void ServerRefusalsAndFailuresShowTheirMessages()
	{
		ToTitle();
		LogIn("someone@example.com", "secret12");
		Host.Server(1, true);
		Host.Wait(0.5f);
		Host.Server(1, false);
		// After a reply with true, a half-second wait and a reply with false, exactly one
		// operation 1 has been sent.
		Assert.Equal(1, Ops(1));
		Host.Server(5, 13);
		Assert.True(Box(13));
		Host.Box(0);
		Host.Click(2);
		GameServer.SendStatus(StatusCode.ExceptionOnConnect);
		Host.Step();
		Assert.True(Box(161));
	}

	[Fact]
	public void RegisterSendsTheNewAccountAndEntersTheMenu()
	{
		ToTitle();
		Host.Click(1);
		Host.Click(14);
		Host.Type("new@example.com");
		Host.Key(KeyCode.Tab);
		Host.Type("secret12");
		Host.Key(KeyCode.Tab);
		Host.Type("secret13");
		Host.Click(4);
		// The third field was typed differently from the second in its last character, which must
		// raise box 8; Backspace and a 2 then make the two match.
		Assert.True(Box(8));
		Host.Box(0);
		Host.Key(KeyCode.Backspace);
		Host.Type("2");
		Host.Key(KeyCode.Tab);
		Host.Type("Friend");
		Host.Click(4);
		Host.Wait(0.5f);
		Host.Server(1, false);
		// The text typed into the field after the repeated password is sent as the third
		// parameter, between the password and the version string.
		Assert.Equal(new object[] { "new@example.com", "secret12", "Friend", "v1.63", 1 }, GameServer.Received.Single(o => o.Code == 2).Parameters.Values.ToArray());
		Host.Server(2, "Captain", "token", 8, 0, false);
		Host.Wait(4);
		Assert.Contains("[scene] Menu", output);
	}

	[Fact]
	public void QuickAccountIsMadeShownAndKept()
	{
		ToTitle();
		Host.Click(15);
		Host.Box(0);
		Host.Wait(0.5f);
		Host.Server(1, false);
		GameServer.Operation op = GameServer.Received.Single(o => o.Code == 2);
		// The generated account and password are read by keys 1 and 2, and later checks compare
		// them with the log and PlayerPrefs.
		string account = (string)op.Parameters[1], password = (string)op.Parameters[2];
		Assert.StartsWith("gk", account);
		Host.Server(2, "Guest", "token", 9, 0, false);
		Assert.True(Box(280));
		Assert.Contains(output, l => l.Contains(account) && l.Contains(password));
		Assert.Equal(account, PlayerPrefs.GetString("QrEmail"));
		Host.Box(0);
		Host.Wait(4);
		Assert.Contains("[scene] Menu", output);
	}

	[Fact]
	public void AStoredGuestTheServerDoesNotKnowIsRegisteredAnew()
	{
		// With QuickReg, QrEmail and QrPass stored, the quick button first sends the stored
		// account as operation 1.
		PlayerPrefs.SetInt("QuickReg", 1);
		PlayerPrefs.SetString("QrEmail", "gk0000000");
		PlayerPrefs.SetString("QrPass", "old");
		ToTitle();
		Host.Click(15);
		Host.Box(0);
		Host.Wait(0.5f);
		Host.Server(1, false);
		Assert.Equal("gk0000000", Sent(1)[0]);
		Host.Server(5, 15);
		// After the refusal reply, operation 2 carries a new account and password, and these must
		// replace the stored pair.
		string account = (string)Sent(2)[0], password = (string)Sent(2)[1];
		Host.Server(2, "Guest", "token", 9, 0, false);
		// The box line must start with sentence 280 followed directly by the new account.
		Assert.Contains(output, l => l.StartsWith("[box] " + Sentence(280) + account) && l.Contains(password));
		Assert.Equal(new[] { account, password }, new[] { PlayerPrefs.GetString("QrEmail"), PlayerPrefs.GetString("QrPass") });
	}

	[Fact]
	public void TitleExtrasRememberLinkAndQuit()
	{
		ToTitle();
		Assert.False(Shows(Sentence(172)));
		Host.Click(10);
		Assert.Equal(0, PlayerPrefs.GetInt("RememberEmail"));
		Host.Click(0);
		Host.Click(10);
		// The first click on 10 leaves 0 stored, while a second click on 10 after a click on 0
		// stores 1.
		Assert.Equal(1, PlayerPrefs.GetInt("RememberEmail"));
		LogIn("someone@example.com", "secret12");
		// With 1 stored, logging in saves the typed email under UserEmail.
		Assert.Equal("someone@example.com", PlayerPrefs.GetString("UserEmail"));
		Host.Server(1, false);
		Host.Server(230, "https://example.com/update");
		// A reply with code 230 carries a link, and superBoard must be active before button 16
		// opens it.
		Assert.True(GameObject.Find("superBoard").activeSelf);
		Host.Click(16);
		Assert.Contains("[url] https://example.com/update", output);
		Host.Click(17);
		Host.Click(7);
		Assert.True(StandIn.QuitRequested);
	}

	// A button of the scene's list, after its click buttons, lights under the pointer, shows its press and comes back
	// up when let go, as a click button does.
	[Fact]
	public void AListButtonLightsUnderThePointerAndComesBackUpWhenLetGo()
	{
		Wars_MenuButtons listed = null;
		StandIn.SceneLoaded += name =>
		{
			if (name != "TitleWars") return;
			listed = new GameObject("Listed").AddComponent<Wars_MenuButtons>();
			// The inset covers x 1800 to 1840 and y 1000 to 1030, so the point (1820, 1015) used
			// below falls inside it.
			listed.guiTexture.pixelInset = new Rect(1800, 1000, 40, 30);
			listed.overTexture = listed.clickTexture = true;
			listed.guiTexture.texture = listed.normal = new Texture();
			listed.mover = new Texture();
			listed.mclick = new Texture();
			// The handler is attached before ToTitle, so the button joins the controller's list as
			// soon as the title scene loads.
			Host.Controller.buttonList.Add(listed);
		};
		ToTitle();
		Vector3 at = new Vector3(1820, 1015, 0);
		StandIn.MouseMove(at);
		Host.Step();
		Assert.Same(listed.mover, listed.guiTexture.texture);
		StandIn.MouseDown(at);
		Host.Step();
		Assert.Same(listed.mclick, listed.guiTexture.texture);
		StandIn.MouseUp(at);
		Host.Step();
		Assert.Same(listed.normal, listed.guiTexture.texture);
	}

	// Only a system in Chinese shows the forum link at the title; the English language object stays stored.
	[Fact]
	public void ForumLinkOnAChineseSystem()
	{
		PlayerPrefs.SetString("UseLanguage", "EN");
		Application.systemLanguage = SystemLanguage.Chinese;
		try { ToTitle(); }
		finally { Application.systemLanguage = SystemLanguage.English; }
		Assert.True(Shows(Sentence(249)));
		Host.Click(13);
		Assert.Contains("[url] http://m.gamer.com.tw/forum/B.php?bsn=26789", output);
	}
}
