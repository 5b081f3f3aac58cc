public enum EnemyType
{
}
