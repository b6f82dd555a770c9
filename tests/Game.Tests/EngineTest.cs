using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests that run through the engine stand-in: each starts from an empty world.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        EngineHost.Reset();
    }
}
