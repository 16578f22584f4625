// Attack: 玩家是刺客；King: 玩家是国王
public enum OperationMode { Attack, King }
