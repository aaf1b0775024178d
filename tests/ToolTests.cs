using System;
using System.IO;
using SignInStandIn;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
	// What the scripts logged (Debug.Log writes to standard output), one line an entry.
	static string[] Logged(Action run)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(console); }
		return log.ToString().TrimEnd('\n').Split('\n');
	}

	static float Angle(Transform plane, Transform target)
	{
		Vector3 to = (target.position - plane.position).normalized;
		return (float)(Math.Acos(Vector3.Dot(plane.forward, to)) * 180 / Math.PI);
	}

	[Fact]
	public void TestScriptPostsTheOAuthFormAndLogsTheAnswer()
	{
		string[] log = Logged(() => { StandIn.Start("TestScript"); Host.Wait(1); });
		Assert.Equal(new[] { "Part 1", "Part 2", "Part 3", "Part 4", "The remote server returned an error: (400) Bad Request.",
			"{", "  \"error\": \"invalid_grant\",", "  \"error_description\": \"Bad Request\"", "}" }, log);
	}

	[Fact]
	public void TestScriptPolicyRefusesAnUntrustedCertificate()
	{
		TokenEndpoint.Trusted = false;
		string[] log;
		try { log = Logged(() => { StandIn.Start("TestScript"); Host.Wait(1); }); }
		finally { TokenEndpoint.Trusted = true; }
		Assert.Equal(new[] { "Part 1", "Part 2", "Part 3" }, log[..3]);
		Assert.Contains("Could not establish trust relationship for the SSL/TLS secure channel.", log[3]);
		Assert.DoesNotContain("Part 4", log);
	}

	[Fact]
	public void CarrierPlaneSpeedsUpAndTurnsTowardItsTarget()
	{
		StandIn.Start("CarrierPlane");
		Wars_PlaneManager plane = GameObject.Find("Plane").GetComponent<Wars_PlaneManager>();
		Transform target = GameObject.Find("Target").transform;
		Host.Step();
		float speed = plane.airSpeedKM, angle = Angle(plane.transform, target);
		Host.Wait(10);
		Assert.True(plane.airSpeedKM > speed + 30, speed + " -> " + plane.airSpeedKM + " km/h");
		Assert.True(Angle(plane.transform, target) < angle - 60, angle + " -> " + Angle(plane.transform, target) + " degrees");
	}

	[Fact]
	public void StallingPlaneIsSteeredLevel()
	{
		StandIn.Start("CarrierPlane");
		GameObject plane = GameObject.Find("Plane");
		plane.transform.rotation = Quaternion.Euler(-60, 0, 0);
		plane.GetComponent<Rigidbody>().velocity = plane.transform.forward * 20;
		GameObject.Find("Target").transform.position = new Vector3(0, 2000, 1000);
		Wars_PlaneManager manager = plane.GetComponent<Wars_PlaneManager>();
		Host.Step();
		Assert.True(manager.PitchInput < 0);
		while (manager.aeroStatus <= 0.35f && Time.time < 5) Host.Step();
		Assert.True(manager.PitchInput > 0);
		Host.Wait(2);
		Assert.True(plane.transform.forward.y < 0.3f);
	}
}
