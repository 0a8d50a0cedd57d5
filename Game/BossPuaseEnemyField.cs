/// <summary>
/// Asked by an EnemyField while a boss is up: true keeps the field from making more enemies.
/// </summary>
public delegate bool BossPuaseEnemyField();
