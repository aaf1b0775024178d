/*
 * Copies the resource paths and level settings of a Wars_ResourcePath component into a form
 * XmlSerializer can write, and back again. With no XML attributes, each public field serializes as
 * an element named after it. Both directions assign the fields directly, so arrays are shared by
 * reference rather than copied.
 */
using System.Xml.Serialization;
using UnityEngine;

public class Wars_XMLResourcePathFull{
	
	
	public string[] shipData;
	public string[] gunData;
	
	public string[] bulletData;
	
	public string[] sprayData;
	
	public string[] hitMetalData;
	
	public string[] hitGroundData;
	
	public string[] gunFire;
	
	public string[] soundEffect;
	
	public string[] shipSteam;
	
	public string[] bgmPath;
	
	public int[] tonew;
	
	public int[] fleetLevel;
	public bool useAuto;
	public bool newEXP;
	public int startLevel;
	public int endLevel;
	
	public int startExp;
	
	public float newPercent;
	
	public float increasePercent;
	
	/// <summary>
	/// XmlSerializer needs this constructor to create the object while reading.
	/// </summary>
	public Wars_XMLResourcePathFull()
	{
	}
	
	/// <summary>
	/// A null o leaves every field at its default: null arrays, zeros and false.
	/// </summary>
	public Wars_XMLResourcePathFull(Wars_ResourcePath o) : this()
	{
		if(o == null)
			return;
		shipData = o.shipData;
		gunData = o.gunData;
		bulletData = o.bulletData;
		sprayData = o.sprayData;
		hitMetalData = o.hitMetalData;
		hitGroundData = o.hitGroundData;
		gunFire = o.gunFire;
		soundEffect = o.soundEffect;
		shipSteam = o.shipSteam;
		bgmPath = o.bgmPath;
		tonew = o.tonew;
		fleetLevel = o.fleetLevel;
		useAuto = o.useAuto;
		newEXP = o.newEXP;
		startLevel = o.startLevel;
		endLevel = o.endLevel;
		startExp = o.startExp;
		newPercent = o.newPercent;
		increasePercent = o.increasePercent;
	}
	
	/// <summary>
	/// Each call adds a new GameObject to the scene that holds the filled component.
	/// </summary>
	public Wars_ResourcePath UnloadFromXML()
	{
		Wars_ResourcePath path = new GameObject().AddComponent<Wars_ResourcePath>();
		UnloadFromXML(path);
		return path;
	}
	
	/// <summary>
	/// Returns true whenever the copy finishes.
	/// </summary>
	public bool UnloadFromXML(Wars_ResourcePath target)
	{
		target.shipData = shipData;
		target.gunData = gunData;
		target.bulletData = bulletData;
		target.sprayData = sprayData;
		target.hitMetalData = hitMetalData;
		target.hitGroundData = hitGroundData;
		target.gunFire = gunFire;
		target.soundEffect = soundEffect;
		target.shipSteam = shipSteam;
		target.bgmPath = bgmPath;
		target.tonew = tonew;
		target.fleetLevel = fleetLevel;
		target.useAuto = useAuto;
		target.newEXP = newEXP;
		target.startLevel = startLevel;
		target.endLevel = endLevel;
		target.startExp = startExp;
		target.newPercent = newPercent;
		target.increasePercent = increasePercent;
		return true;
	}
}
