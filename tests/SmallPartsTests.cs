using UnityEngine;
using Xunit;

public class SmallPartsTests : GameTest
{
    [Fact]
    public void SiteLockShowsItsObjectOnlyOnForeignPages()
    {
        // The itch.zone host and an empty URL hide the notice; any other host shows it.
        foreach ((string url, bool shown) in new[] { ("https://html.itch.zone/html/1/index.html", false), ("https://games.example/copy/index.html", true), ("", false) })
        {
            Application.absoluteURL = url;
            var lockObject = new GameObject("Site Lock");
            // The object stays inactive until appearGo is set, so the check runs on activation
            // with the field in place.
            lockObject.SetActive(false);
            var appear = new GameObject("Pirated Notice");
            // The notice starts in the opposite state, so the assertion proves that SiteLock
            // changed it.
            appear.SetActive(!shown);
            lockObject.AddComponent<SiteLock>().appearGo = appear;
            lockObject.SetActive(true);
            Assert.Equal(shown, appear.activeSelf);
        }
    }

    [Fact]
    public void SpriteRepositoryFindsSpritesIgnoringCase()
    {
        Sprite blank = SpriteRepository.GetSpriteFromSheet("Icons/General", "BLANK");

        // The lookup ignores case; the returned sprite keeps its own name, "blank".
        Assert.Equal("blank", blank.name);
        Assert.Same(blank, SpriteRepository.GetSpriteFromSheet("Icons/General", "Blank"));
        Assert.Null(SpriteRepository.GetSpriteFromSheet("Icons/General", "no_such_icon"));
    }

    [Fact]
    public void AutoRotationTurnsBySpeedTimesFrameTimeInItsSpace()
    {
        Quaternion tilted = Quaternion.AngleAxis(90f, Vector3.right);
        AutoRotation self = new GameObject("Self").AddComponent<AutoRotation>();
        AutoRotation world = new GameObject("World").AddComponent<AutoRotation>();
        foreach (AutoRotation r in new[] { self, world })
        {
            r.transform.rotation = tilted;
            // At 600 degrees per second and 1/60 s per frame, three frames give 600 * 3 / 60 = 30
            // degrees.
            r.speed = 600f;
            r.axis = Vector3.up;
        }
        self.space = Space.Self;

        RunFrames(3);

        Quaternion turn = Quaternion.AngleAxis(30f, Vector3.up);
        // A turn in Space.Self multiplies on the right and a world turn on the left, so the two
        // results differ for a tilted start.
        Assert.True(((self.transform.rotation * Vector3.right) - (tilted * turn * Vector3.right)).magnitude < 1e-4f);
        Assert.True(((world.transform.rotation * Vector3.right) - (turn * tilted * Vector3.right)).magnitude < 1e-4f);
    }

    [Fact]
    public void DisableOnDemoLocksTheMenuButtonsInADemo()
    {
        var menu = new GameObject("Menu");
        var button = menu.AddComponent<AbstractMenuButton>();
        menu.AddComponent<DisableOnDemo>();
        Assert.True(button.interactable);

        GConfig.I.demoEnabled = true;
        // Toggling the object runs its enable step again after the demo flag is set.
        menu.SetActive(false);
        menu.SetActive(true);

        Assert.False(button.interactable);
    }
}
