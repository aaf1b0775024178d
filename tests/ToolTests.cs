/*
 * Runs tool and test scenes through the harness: a web request script, the carrier plane's flight
 * and AI steering, both XML data exporters, mission data round trips, language text export and
 * import, sentence token lookup, and the logo scene's choice of language file. Angle and
 * StallingPlane set up and measure plane scenes. Tests that write files are wrapped in InTemp, and
 * Logged captures log lines, which are often compared only at their end through index ranges.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
	/// <summary>
	/// The dot product of two unit vectors is the cosine of the angle between them, so Acos gives
	/// radians and 180/π turns them into degrees: facing the target gives 0, facing straight away
	/// 180.
	/// </summary>
	static float Angle(Transform plane, Transform target)
	{
		Vector3 to = (target.position - plane.position).normalized;
		return (float)(Math.Acos(Vector3.Dot(plane.forward, to)) * 180 / Math.PI);
	}

	// The carrier plane scene, the plane climbing steeply and slowly on the heading given, and its target placed.
	static GameObject StallingPlane(float heading, Vector3 target)
	{
		StandIn.Start("CarrierPlane");
		GameObject plane = GameObject.Find("Plane");
		// A negative Euler x raises the nose, here by 60 degrees, and the y heading turns the
		// plane about the vertical, where 0 faces +z and 90 faces +x.
		plane.transform.rotation = Quaternion.Euler(-60, heading, 0);
		plane.GetComponent<Rigidbody>().velocity = plane.transform.forward * 20;
		GameObject.Find("Target").transform.position = target;
		return plane;
	}

	[Fact]
	public void TestScriptPostsTheOAuthFormAndLogsTheAnswer()
	{
		string[] log = Logged(() => { StandIn.Start("TestScript"); Host.Wait(1); });
		// The whole log is compared, so the four part markers, the error line and the four-line
		// JSON body must appear in this order with nothing else.
		Assert.Equal(new[] { "Part 1", "Part 2", "Part 3", "Part 4", "The remote server returned an error: (400) Bad Request.",
			"{", "  \"error\": \"invalid_grant\",", "  \"error_description\": \"Bad Request\"", "}" }, log);
	}

	[Fact]
	public void CarrierPlaneSpeedsUpAndTurnsTowardItsTarget()
	{
		StandIn.Start("CarrierPlane");
		Wars_PlaneManager plane = GameObject.Find("Plane").GetComponent<Wars_PlaneManager>();
		Transform target = GameObject.Find("Target").transform;
		Host.Step();
		// The baseline is taken after one step, so the scene's first update has already run.
		float speed = plane.airSpeedKM, angle = Angle(plane.transform, target);
		Host.Wait(10);
		// Ten seconds later the speed must have grown by more than 30 km/h and the angle to the
		// target shrunk by more than 60 degrees; each message prints both values if the check
		// fails.
		Assert.True(plane.airSpeedKM > speed + 30, speed + " -> " + plane.airSpeedKM + " km/h");
		Assert.True(Angle(plane.transform, target) < angle - 60, angle + " -> " + Angle(plane.transform, target) + " degrees");
	}

	[Fact]
	public void StallingPlaneIsSteeredLevel()
	{
		GameObject plane = StallingPlane(0, new Vector3(0, 2000, 1000));
		Wars_PlaneManager manager = plane.GetComponent<Wars_PlaneManager>();
		Host.Step();
		// The first pitch input is negative; the loop then steps until aeroStatus passes 0.35,
		// capped at five seconds, and the input must turn positive.
		Assert.True(manager.PitchInput < 0);
		while (manager.aeroStatus <= 0.35f && Time.time < 5) Host.Step();
		Assert.True(manager.PitchInput > 0);
		Host.Wait(2);
		// A forward y below 0.3 means the nose is less than about 17.5 degrees above level, since
		// asin(0.3) ≈ 17.46°.
		Assert.True(plane.transform.forward.y < 0.3f);
	}

	// J36: a carrier plane stalling while it heads along the world's x axis, its target up and to its right, steers
	// for a point beside its own heading, away from the target's side, and rolls that way.
	[Fact]
	public void AStallingPlaneHeadingAlongXRollsToTheSideAwayFromItsTarget()
	{
		GameObject plane = StallingPlane(90, new Vector3(1000, 2000, -500));
		Wars_PlaneAI ai = plane.GetComponent<Wars_PlaneAI>();
		while (ai.sss == Vector3.zero && Time.time < 5) Host.Step();
		Assert.True(ai.sss.x > 0);
		Assert.True(plane.GetComponent<Wars_PlaneManager>().RollInput < -0.5f);
	}

	/// <summary>
	/// The suffix builds both file names, so the empty row compares resourcePath.xml with
	/// resourcePath2.xml and the Full row resourcePathFull.xml with resourcePathFull2.xml.
	/// </summary>
	[Theory]
	[InlineData("DataExporter", "")]
	[InlineData("DataExporterFull", "Full")]
	public void ExporterWritesTheDataAndRoundTripCopies(string scene, string full) => InTemp(() =>
	{
		string[] log = Logged(() => { StandIn.Start(scene); Host.Step(); });
		Assert.Equal(new[] { "Test for resourcePath Complete", "Test for objectData Complete", "Test for gunData Complete",
			"Test for missionData Complete" }, log[^4..]);
		// objectData is not compared whole with its copy; only the copy is checked for an entry
		// with num 2.
		foreach (string data in new[] { "resourcePath", "gunData", "missionData" })
			Assert.Equal(File.ReadAllText(data + full + ".xml"), File.ReadAllText(data + full + "2.xml"));
		Assert.Contains("<ObjectData name=\"New Mexico-class battleship\" num=\"2\">", File.ReadAllText("objectData" + full + "2.xml"));
	});

	[Fact]
	public void FullExporterLoadsTheXmlBackIntoItsComponents() => InTemp(() =>
	{
		StandIn.Start("DataExporterFull");
		Host.Step();
		Wars_DataExporterFull exporter = GameObject.Find("DataExporterFull").GetComponent<Wars_DataExporterFull>();
		exporter.loadAtInspector = true;
		// With loadAtInspector set, the validate call loads the XML files back into the exporter's
		// fields, and the last three log lines report each load.
		string[] log = Logged(() => StandIn.Validate(exporter));
		Assert.Equal(new[] { "ObjectData Loaded", "GunData Loaded", "MissionData Loaded" }, log[^3..]);
		Assert.Equal(GameObject.FindWithTag("DataPath").GetComponent<Wars_ResourcePath>().shipData, exporter.dataPathN.shipData);
		Assert.Equal("New Mexico-class battleship", exporter.shipDataN[2].objectName);
		Assert.Equal(Resources.Load<Wars_MissionData>("Logics/MissionData").nationMission[1].missions[0].name,
			exporter.missionDataN.nationMission[1].missions[0].name);
		Assert.Equal(Resources.Load<Wars_MissionData>("Logics/MissionData").multiPlayMatch[0].bgmUse, exporter.missionDataN.multiPlayMatch[0].bgmUse);
	});

	// Mission data made in code may hold no matches and no harbour points, and a match no capture points; an XML file
	// may leave a match's capture points out.
	[Fact]
	public void MissionDataWithoutMatchesOrPointsGoesToXmlAndBack() => InTemp(() =>
	{
		Wars_XMLDataContainer xml = new Wars_XMLDataContainer();
		// A fresh component is filled in with no matches or harbour points, and the container must
		// still give an empty harbour list.
		xml.FillMissionData(new GameObject().AddComponent<Wars_MissionData>());
		Assert.Empty(xml.GetMissionData().harbourPoints);
		// Instantiate makes a copy, so nulling a capture point list does not change the loaded
		// resource that other code reads.
		Wars_MissionData data = (Wars_MissionData)UnityEngine.Object.Instantiate(Resources.Load<Wars_MissionData>("Logics/MissionData"));
		data.multiPlayMatch[1].capturePoint = null;
		xml.FillMissionData(data);
		xml.Save("missionData.xml");
		// Removing the empty CapturePoints element tests a file where it is absent, which must
		// still load as an empty list rather than null.
		File.WriteAllText("missionData.xml", File.ReadAllText("missionData.xml").Replace("<CapturePoints />", ""));
		Assert.Empty(Wars_XMLDataContainer.Load("missionData.xml").GetMissionData().multiPlayMatch[1].capturePoint);
	});

	// The editor runs the export and the import when their boxes are ticked in the Inspector (OnValidate).
	[Fact]
	public void LanguageTextExportThenImportRoundTrips() => InTemp(() =>
	{
		StandIn.Start("LanguageText");
		Wars_LanguageData lan = GameObject.Find("Dialogue_EN").GetComponent<Wars_LanguageData>();
		string[][] texts = { lan.sentence, lan.shipName, lan.npcName, lan.npcShip };
		lan.exportText = true;
		Assert.Equal("Dialogue_EN export completed", Logged(() => StandIn.Validate(lan))[^1]);
		// Exported lines take the form "# number : text"; sentence 67 is checked as a sample.
		Assert.Contains("# 67 : " + lan.sentence[67], File.ReadAllLines("Dialogue_EN.txt"));
		lan.exportText = false;
		// The four arrays are emptied, so the import alone has to rebuild them for the comparison
		// below.
		lan.sentence = lan.shipName = lan.npcName = lan.npcShip = new string[0];
		lan.importText = true;
		Assert.Equal("Dialogue_EN import completed", Logged(() => StandIn.Validate(lan))[^1]);
		Assert.Equal(texts, new[] { lan.sentence, lan.shipName, lan.npcName, lan.npcShip });
	});

	// A sentence may run over several lines of the file, the last one too.
	[Fact]
	public void LanguageTextImportKeepsALastSentenceOfSeveralLines() => InTemp(() =>
	{
		StandIn.Start("LanguageText");
		Wars_LanguageData lan = GameObject.Find("Dialogue_EN").GetComponent<Wars_LanguageData>();
		lan.sentence = lan.sentence.Append("Two\nlines").ToArray();
		string[] shipName = lan.shipName;
		lan.exportText = true;
		StandIn.Validate(lan);
		lan.exportText = false;
		lan.importText = true;
		Assert.Equal("Dialogue_EN import completed", Logged(() => StandIn.Validate(lan))[^1]);
		Assert.Equal("Two\nlines", lan.sentence[^1]);
		// shipName must also come back unchanged.
		Assert.Equal(shipName, lan.shipName);
	});

	// A text names a sentence by its whole number: LanUse1 is not the start of LanUse12.
	[Fact]
	public void LanguageTextTakesEachSentenceNumberWhole()
	{
		StandIn.Start("LanguageText");
		Wars_LanguageData lan = GameObject.Find("Dialogue_EN").GetComponent<Wars_LanguageData>();
		// If the lookup matched by prefix, LanUse12 would be read as LanUse1 followed by a 2.
		Assert.Equal(lan.sentence[1] + " " + lan.sentence[12], lan.StringToLanguage("LanUse1 LanUse12"));
	}

	/// <summary>
	/// With 562 lines a custom file is written and its sentence 67 shows; with 0 no file is
	/// written, so the English data and prompt are used.
	/// </summary>
	[Theory]
	[InlineData(562, "Custom 67", "CUSTOM")]
	[InlineData(0, "Would you like to play the tutorial first?", "EN")]
	public void LogoReadsTheCustomLanguageFileOrFallsBackToEnglish(int lines, string prompt, string language) => InTemp(() =>
	{
		if (lines > 0) CustomLanguageFile(lines);
		PlayerPrefs.SetString("UseLanguage", "CUSTOM");
		StandIn.Start("Logo");
		Host.Wait(20);
		Assert.Contains("[box] " + prompt, output);
		// The Dialogue-tagged object's name shows which language data the logo scene kept.
		Assert.Equal("Dialogue_" + language, GameObject.FindWithTag("Dialogue").name);
	});
}
