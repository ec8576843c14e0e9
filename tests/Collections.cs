using Xunit;

// The engine is static: tests that drive it in this process run one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}

[CollectionDefinition("scene", DisableParallelization = true)]
public class SceneCollection : ICollectionFixture<GameScene>
{
}
