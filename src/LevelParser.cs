/*
 * Builds the level table from an XML text asset: each level element becomes a Level whose fields
 * come from its attributes, and missing optional attributes get defaults through the
 * GetAttrValueAs helpers. Num and GravityLevel are read directly and so are required. Enum-valued
 * attributes are matched by exact, case-sensitive string comparison. The finished dictionary is
 * keyed by each level's Num and is what LevelDictionary.LoadLevels stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class LevelParser
{
	private Dictionary<int,Level> levels;
	private TextAsset adventureXml;
	
	public LevelParser ()
	{
	}
	
	public static Dictionary<int,Level> CreateLevelsFromXML(TextAsset levelsXml){
		
		// Sixty is only the starting capacity; the dictionary grows if the XML holds more levels.
		Dictionary<int,Level> d_levels = new Dictionary<int,Level>(60);
		
		XmlDocument xml = new XmlDocument();
   		xml.LoadXml(levelsXml.text);
		
		 // GetElementsByTagName searches the whole document, so level elements at any depth are
		 // collected in document order.
		 XmlNodeList xnlLevels = xml.GetElementsByTagName ("level");
		
		foreach (XmlNode node in xnlLevels) {
			Level lvl = new Level();
			
			// If Num is absent, the indexer returns null and reading Value throws; non-numeric
			// text makes Convert.ToInt32 throw FormatException. Either way, parsing stops for the
			// whole file.
			int num = Convert.ToInt32(node.Attributes["Num"].Value);
			lvl.LevelNum = num;
			
			int gravLevel = Convert.ToInt32(node.Attributes["GravityLevel"].Value);
			lvl.GravityLevel = gravLevel;
			
			// Any value other than exactly TOUCH, including lowercase touch, selects PADDLE.
			string steer = GetAttrValueAsString(node, "SteerMode", "TOUCH");
			if(steer.Equals("TOUCH")){
				lvl.SteerMode = LevelDef.Steer.TOUCH;
			}else{
				lvl.SteerMode = LevelDef.Steer.PADDLE;
			}
			
			// An absent TimeLimit becomes 0, while the counts below use -1 as their not-set
			// marker.
			int timeLimit = GetAttrValueAsInt(node, "TimeLimit", 0);
			lvl.TimeLimit = timeLimit;
			
			bool hasSpikes = GetAttrValueAsBool(node, "HasSpikes", false);
			lvl.HasSpikes = hasSpikes;
			
			// A value matching none of these strings leaves CollectType unassigned by this method.
			string collectType = GetAttrValueAsString(node,"CollectType","NONE");
			if(collectType.Equals("NONE")){
				lvl.CollectType = LevelDef.Collect.NONE;
			}else if(collectType.Equals("POINTS")){
				lvl.CollectType = LevelDef.Collect.POINTS;
			}else if(collectType.Equals("COMBOS")){
				lvl.CollectType = LevelDef.Collect.COMBOS;
			}else if(collectType.Equals("ALL_ITEMS")){
				lvl.CollectType = LevelDef.Collect.ALL_ITEMS;
			}else if(collectType.Equals("COINS_BRONZE")){
				lvl.CollectType = LevelDef.Collect.COINS_BRONZE;
			}else if(collectType.Equals("COINS_SILVER")){
				lvl.CollectType = LevelDef.Collect.COINS_SILVER;
			}else if(collectType.Equals("COINS_GOLD")){
				lvl.CollectType = LevelDef.Collect.COINS_GOLD;
			}else if(collectType.Equals("COINS_DIAMOND")){
				lvl.CollectType = LevelDef.Collect.COINS_DIAMOND;
			}else if(collectType.Equals("LANTERNS")){
				lvl.CollectType = LevelDef.Collect.LANTERNS;
			}else if(collectType.Equals("GOLD_BARS")){
				lvl.CollectType = LevelDef.Collect.GOLD_BARS;
			}
			
			int valuesToCollect = GetAttrValueAsInt(node,"ValuesToCollect",-1);
			lvl.ValuesToCollect = valuesToCollect;
			
			// As with CollectType, an unrecognised SurviveType string assigns nothing here.
			string surviveType = GetAttrValueAsString(node,"SurviveType","NONE");
			if(surviveType.Equals("NONE")){
				lvl.SurviveType = LevelDef.Survive.NONE;
			}else if(surviveType.Equals("FANS")){
				lvl.SurviveType = LevelDef.Survive.FANS;
			}else if(surviveType.Equals("SHURIKENS")){
				lvl.SurviveType = LevelDef.Survive.SHURIKENS;
			}
			
			int fanActivationsNum = GetAttrValueAsInt(node,"FanActivationsNum",-1);
			lvl.FanActivationsNum = fanActivationsNum;
			
			bool burgerOn = GetAttrValueAsBool(node,"BurgerOn",false);
			lvl.BurgerOn = burgerOn;
			bool heavyOn = GetAttrValueAsBool(node,"HeavyOn",false);
			lvl.HeavyOn = heavyOn;
			
			bool countJumps = GetAttrValueAsBool(node,"CountJumps",false);
			lvl.CountJumps = countJumps;
			
			bool beerOn = GetAttrValueAsBool(node,"BeerOn",false);
			lvl.BeerOn = beerOn;
			
			// An unrecognised AllItems string also assigns nothing, so spelling must match the
			// enum names exactly.
			string allItems = GetAttrValueAsString(node,"AllItems","NONE");
			if(allItems.Equals("NONE")){
				lvl.AllItemsType = LevelDef.AllItems.NONE;
			}else if(allItems.Equals("COINS_BRICK_PATTERN_1")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_BRICK_PATTERN_1;
			}else if(allItems.Equals("COINS_BRICK_PATTERN_2")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_BRICK_PATTERN_2;
			}else if(allItems.Equals("COINS_BRICK_PATTERN_3")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_BRICK_PATTERN_3;
			}else if(allItems.Equals("COINS_BRICK_PATTERN_4")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_BRICK_PATTERN_4;
			}else if(allItems.Equals("COINS_GOLDBAR_PATTERN_1")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_GOLDBAR_PATTERN_1;
			}else if(allItems.Equals("COINS_GOLDBAR_PATTERN_2")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_GOLDBAR_PATTERN_2;
			}else if(allItems.Equals("COINS_GOLDBAR_PATTERN_3")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_GOLDBAR_PATTERN_3;
			}else if(allItems.Equals("COINS_GOLDBAR_PATTERN_4")){
				lvl.AllItemsType = LevelDef.AllItems.COINS_GOLDBAR_PATTERN_4;
			}else if(allItems.Equals("EXTRA_PATTERN_1")){
				lvl.AllItemsType = LevelDef.AllItems.EXTRA_PATTERN_1;
			}else if(allItems.Equals("EXTRA_PATTERN_2")){
				lvl.AllItemsType = LevelDef.AllItems.EXTRA_PATTERN_2;
			}else if(allItems.Equals("EXTRA_PATTERN_3")){
				lvl.AllItemsType = LevelDef.AllItems.EXTRA_PATTERN_3;
			}else if(allItems.Equals("EXTRA_PATTERN_4")){
				lvl.AllItemsType = LevelDef.AllItems.EXTRA_PATTERN_4;
			}else if(allItems.Equals("EXTRA_PATTERN_5")){
				lvl.AllItemsType = LevelDef.AllItems.EXTRA_PATTERN_5;
			}else if(allItems.Equals("ONLY_COINS_PATTERN_1")){
				lvl.AllItemsType = LevelDef.AllItems.ONLY_COINS_PATTERN_1;
			}else if(allItems.Equals("ONLY_COINS_PATTERN_2")){
				lvl.AllItemsType = LevelDef.AllItems.ONLY_COINS_PATTERN_2;
			}else if(allItems.Equals("ONLY_COINS_PATTERN_3")){
				lvl.AllItemsType = LevelDef.AllItems.ONLY_COINS_PATTERN_3;
			}else if(allItems.Equals("ONLY_COINS_PATTERN_4")){
				lvl.AllItemsType = LevelDef.AllItems.ONLY_COINS_PATTERN_4;
			}else if(allItems.Equals("RANDOM")){
				lvl.AllItemsType = LevelDef.AllItems.RANDOM;
			}
			else if(allItems.Equals("RANDOM_COINS_BRONZE")){
				lvl.AllItemsType = LevelDef.AllItems.RANDOM_COINS_BRONZE;
			}else if(allItems.Equals("RANDOM_COINS_SILVER")){
				lvl.AllItemsType = LevelDef.AllItems.RANDOM_COINS_SILVER;
			}else if(allItems.Equals("RANDOM_COINS_GOLD")){
				lvl.AllItemsType = LevelDef.AllItems.RANDOM_COINS_GOLD;
			}else if(allItems.Equals("RANDOM_COINS_DIAMOND")){
				lvl.AllItemsType = LevelDef.AllItems.RANDOM_COINS_DIAMOND;
			}else if(allItems.Equals("SQUARE")){
				lvl.AllItemsType = LevelDef.AllItems.SQUARE;
			}else if(allItems.Equals("SQUARE_COINS_BRONZE")){
				lvl.AllItemsType = LevelDef.AllItems.SQUARE_COINS_BRONZE;
			}else if(allItems.Equals("SQUARE_COINS_SILVER")){
				lvl.AllItemsType = LevelDef.AllItems.SQUARE_COINS_SILVER;
			}else if(allItems.Equals("SQUARE_COINS_GOLD")){
				lvl.AllItemsType = LevelDef.AllItems.SQUARE_COINS_GOLD;
			}else if(allItems.Equals("SQUARE_COINS_DIAMOND")){
				lvl.AllItemsType = LevelDef.AllItems.SQUARE_COINS_DIAMOND;
			}
			
			
			// Criteria is mandatory. An absent attribute defaults to NONE, and both it and an
			// unknown value log and call Application.Quit. That call returns, so the loop goes on
			// and this level is still added.
			string criteria = GetAttrValueAsString(node,"Criteria","NONE");
			if(criteria.Equals("NONE")){
				Debug.Log("1 ! NO CRITERIA !");
				Application.Quit();
			}else if(criteria.Equals("SECONDS")){
				lvl.CriteriaType = LevelDef.Criteria.SECONDS;
			}else if(criteria.Equals("JUMPS")){
				lvl.CriteriaType = LevelDef.Criteria.JUMPS;
			}else if(criteria.Equals("POINTS")){
				lvl.CriteriaType = LevelDef.Criteria.POINTS;
			}else{
				Debug.Log("2 ! NO CRITERIA !");
				Application.Quit();
			}
				
			// S1 to S3 each default to -1. The exact float comparison holds because the default is
			// stored unchanged, so only a missing attribute logs.
			lvl.S1 = GetAttrValueAsFloat(node,"S1",-1);
			if(lvl.S1 == -1){
				Debug.Log("S1 NOT SET");
			}
			
			lvl.S2 = GetAttrValueAsFloat(node,"S2",-1);
			if(lvl.S2 == -1){
				Debug.Log("S2 NOT SET");
			}
			
			lvl.S3 = GetAttrValueAsFloat(node,"S3",-1);
			if(lvl.S3 == -1){
				Debug.Log("S3 NOT SET");
			}
			
			// Add throws ArgumentException on a repeated Num, so each level's Num must be unique
			// across the file.
			d_levels.Add(num,lvl);
		}
		
		return d_levels;
	}
	
	/// <summary>
	/// The Attributes indexer returns null only when the attribute is absent; that is the one case
	/// where the default is returned.
	/// </summary>
	private static string GetAttrValueAsString(XmlNode node, string attrKey, string defaultValue){
		if(node.Attributes[attrKey] != null ){
			return node.Attributes[attrKey].Value;
		}
		return defaultValue;
	}
	/// <summary>
	/// Present but non-numeric text throws FormatException instead of falling back to the default.
	/// </summary>
	private static int GetAttrValueAsInt(XmlNode node, string attrKey, int defaultValue){
		if(node.Attributes[attrKey] != null ){
			return Convert.ToInt32(node.Attributes[attrKey].Value);
		}
		return defaultValue;
	}
	private static float GetAttrValueAsFloat(XmlNode node, string attrKey, float defaultValue){
		if(node.Attributes[attrKey] != null ){
			// InvariantCulture fixes the decimal separator to a period, so "12.5" reads as 12.5
			// whatever the device locale.
			return Convert.ToSingle(node.Attributes[attrKey].Value, System.Globalization.CultureInfo.InvariantCulture);
		}
		return defaultValue;
	}
	
	private static bool GetAttrValueAsBool(XmlNode node, string attrKey, bool defaultValue){
		if(node.Attributes[attrKey] != null ){
			// Convert.ToBoolean accepts true or false in any letter case; values such as 1 or yes
			// throw FormatException.
			return Convert.ToBoolean(node.Attributes[attrKey].Value);
		}
		return defaultValue;
	}
}
