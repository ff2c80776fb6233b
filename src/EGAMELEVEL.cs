public enum EGAMELEVEL
{
	RUGBY,
	WATERMELON,
	CRATEWOOD,
	HALLOWEEN,
	// MenuController's name for the rugby level
	RUGBYBALL = RUGBY
}
