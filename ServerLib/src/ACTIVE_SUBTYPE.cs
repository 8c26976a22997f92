/// <summary>
/// Four int-backed values, numbered 0 to 3, from AST_NONE to AST_BOTH.
/// </summary>
public enum ACTIVE_SUBTYPE : int {

	AST_NONE, AST_ON_ALLY, AST_ON_ENEMY, AST_BOTH
}
