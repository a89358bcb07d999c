using Xunit;

/// <summary>The engine stand-in is one static world, so the game's tests run one at a time.</summary>
[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }
