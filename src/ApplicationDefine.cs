using UnityEngine;

//アプリケーション全体で用いる定数
public class ApplicationDefine
{
	//車のオブジェクトを定義
	public static string TAG_CAR = "Car";
	//衝突判定用のオブジェクト
	public static string TAG_CARBODY = "CarBody";
	//コースのオブジェクト
	public static string TAG_TRACK = "Track";
	//地面のオブジェクト
	public static string TAG_GROUND = "Ground";
	//レースを管理するゲームマネージャのオブジェクト
	public static string TAG_RACE_CONTROLLER = "RaceController";
	//ゴール地点のオブジェクト
	public static string TAG_GOAL = "Goal";
}
