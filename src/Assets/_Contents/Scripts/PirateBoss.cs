// The pirate boss fires its attacks through animation events, as the snow boss does.
public class PirateBoss : SnowBoss
{
}
