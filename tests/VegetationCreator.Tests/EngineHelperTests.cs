/*
 * Checks two Module1 helpers by casting a stack buffer to the engine type and reading back floats
 * at the offsets each helper should write.
 */
using Xunit;

public unsafe class EngineHelperTests
{
    [Fact]
    public void SetRotationRangeStoresTheInitialRotationMinimumBeforeTheMaximum()
    {
        byte* particleSystem = stackalloc byte[256];

        Module1.SetRotationRange((CParticleSystem*)particleSystem, 0.5f, 2f, 0.1f, 0.3f);

        Assert.Equal(0.5f, *(float*)(particleSystem + 228));
        Assert.Equal(2f, *(float*)(particleSystem + 232));
        Assert.Equal(0.1f, *(float*)(particleSystem + 236));
        Assert.Equal(0.3f, *(float*)(particleSystem + 240));
    }

    [Fact]
    public void SetAnimationFrameWithoutInterpolationJumpsToTheRequestedFrame()
    {
        byte* obj = stackalloc byte[512];
        *(float*)(obj + 372) = 3f;

        // A last argument of 0, the no-interpolation case, should put frame 7 at offset 284 and
        // leave 368 at 0, whatever 372 held.
        Module1.SetAnimationFrame((CObject*)obj, 7f, 0f);

        Assert.Equal(7f, *(float*)(obj + 284));
        Assert.Equal(0f, *(float*)(obj + 368));
    }
}
