/*
 * Checks the logo scene from the first frame: the logo fades in within half a run, stays fully
 * shown, then fades out, and only after that does Main replace Logo.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LogoFadesInAndOutThenMainLoads()
    {
        using (GameRun game = new GameRun())
        {
            Assert.Equal(new[] { "Logo" }, Host.Scenes.ToArray());
            UITexture logo = ((LogoManager)Object.FindObjectOfType(typeof(LogoManager)))._Logo;
            game.Do("run 0.25");
            Assert.InRange(logo.alpha, 0.1f, 0.9f);
            game.Do("run 0.5");
            Assert.Equal(1f, logo.alpha);
            game.Do("run 1");
            Assert.InRange(logo.alpha, 0.1f, 0.9f);
            // After runs totalling 1.75, Logo is still the only loaded scene.
            Assert.Equal(new[] { "Logo" }, Host.Scenes.ToArray());
            game.Do("run 1");
            Assert.Equal(new[] { "Main" }, Host.Scenes.ToArray());
        }
    }
}
