public enum EGAMEMODE
{
	ARROW,
	POST,
	// MenuController's name for the mode that is not POST
	NORMAL = ARROW
}
