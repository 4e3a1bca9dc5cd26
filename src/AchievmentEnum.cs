/// <summary>
/// Achievements, each valued by its number.
/// </summary>
public enum AchievmentEnum {
	e_2_はじめてのお迎え = 2,
	e_3_ギミックマスター = 3,
	e_4_英雄コロリ = 4,
	e_5_みならいロボ = 5,
	e_6_じゅくれんロボ = 6,
	e_7_たつじんロボ = 7,
	e_9_めげないこころ = 9,
	e_10_不屈のヒーロー = 10,
	e_11_探検家 = 11,
	e_12_からくりマイスター = 12
}
