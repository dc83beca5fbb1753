/// <summary>
/// Pairs a monster ID with a number as two public integer fields.
/// </summary>
public class COtherMonster
{
		public int MonsterID;
		public int Number;
}
