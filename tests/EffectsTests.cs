/*
 * Checks the visual effect scripts, using one shared scene and a few small setups. Covered are
 * screen fades on the chromatic aberration setting, the camera's post-process blit, texture
 * scrolling, sprite and material flippers, the deco eyes, the credits roll, and the marble
 * controller with its follow camera. Each test resets the host, adds components to fresh objects
 * and steps once. It then advances time and reads back the sprites, materials, offsets and
 * transforms.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class EffectsTests
{
	[Fact]
	public void ScreenEffectsFadeFilterScrollAndFlip()
	{
		Host.Reset();
		Show show = Show.Build();
		show.fades.volume.profile.TryGetSettings(out ChromaticAberration chroma);
		Camera camera = show.player.GetComponent<Camera>();
		camera.targetTexture = new RenderTexture();
		PostProcessCamera filter = show.player.AddComponent<PostProcessCamera>();
		filter.postProcessMaterial = new Material();
		ScrollBackground scroll = Host.Add<MeshRenderer>().gameObject.AddComponent<ScrollBackground>();
		scroll.scrollBg = true;
		scroll.speedX = 0.4f;
		scroll.speedY = -0.6f;
		ImageFlipper flipper = Host.Add<Image>().gameObject.AddComponent<ImageFlipper>();
		flipper.sprites = new[] { new Sprite(), new Sprite() };
		flipper.timeToSwap = 0.5f;
		HandFlipperScript hand = Host.Add<SpriteRenderer>().gameObject.AddComponent<HandFlipperScript>();
		hand.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		MaterialRandomizerScript randomizer = Host.Add<MeshRenderer>().gameObject.AddComponent<MaterialRandomizerScript>();
		randomizer.materials = new[] { new Material(), new Material() };
		MaterialSwapperAnimation swapper = Host.Add<MeshRenderer>().gameObject.AddComponent<MaterialSwapperAnimation>();
		swapper.textures = new[] { new Texture(), new Texture() };
		swapper.orderOfAnimation = new[] { 0, 1, 5 };
		swapper.changeInterval = 1000;
		EngineLoop.Step();

		// FadeOut and FadeIn set the aberration to its two ends, 1 and 0.1, at once. The trigger
		// instead moves it toward 1 over time, so it is between 0.5 and 0.6 after 1.5 seconds.
		show.fades.FadeOut();
		Assert.Equal(1f, chroma.intensity.value);
		show.fades.FadeIn();
		Assert.Equal(0.1f, chroma.intensity.value);
		show.fades.fadeOutTrigger = true;
		EngineLoop.Run(1.5f);
		Assert.InRange(chroma.intensity.value, 0.5f, 0.6f);

		// The camera's render is copied through the filter material with point filtering; once the
		// material is cleared, the next frame copies with no material.
		Assert.Same(filter.postProcessMaterial, camera.targetTexture.blitMaterial);
		Assert.Equal(FilterMode.Point, camera.targetTexture.blitSource.filterMode);
		filter.postProcessMaterial = null;
		EngineLoop.Step();
		Assert.Null(camera.targetTexture.blitMaterial);

		Material background = scroll.GetComponent<MeshRenderer>().material;
		// The offset's y is expected near -0.9. Another 0.2 seconds at -0.6 a second would carry
		// it past -1, yet it is then expected between -0.2 and 0, so the offset wraps.
		Assert.InRange(background.GetTextureOffset("_BGGradient").x, 0.55f, 0.65f);
		Assert.InRange(background.GetTextureOffset("_BGGradient").y, -0.95f, -0.85f);
		EngineLoop.Run(0.2f);
		Assert.InRange(background.GetTextureOffset("_BGGradient").y, -0.2f, 0f);

		Image image = flipper.GetComponent<Image>();
		// The flipper has already moved to the second sprite and swaps back after another 0.5
		// seconds, its timeToSwap.
		Assert.Same(flipper.sprites[1], image.sprite);
		EngineLoop.Run(0.5f);
		Assert.Same(flipper.sprites[0], image.sprite);

		Assert.Contains(hand.GetComponent<SpriteRenderer>().sprite, hand.sprites);
		Assert.Contains(randomizer.GetComponent<MeshRenderer>().material, randomizer.materials);
		// The query is lazy, so Count is what runs the 40 half-second steps; all three sprites
		// must show up among the readings.
		var seenSprites = Enumerable.Range(0, 40).Select(i => { EngineLoop.Run(0.5f); return hand.GetComponent<SpriteRenderer>().sprite; }).Distinct();
		Assert.Equal(3, seenSprites.Count());

		// The swapper steps through its order; an entry past the textures keeps the last one.
		Material swapped = swapper.rend.material;
		swapper.changeInterval = 0.1f;
		EngineLoop.Step();
		// With a 0.1 second interval, the next frame moves to order entry 1, showing textures[1].
		// Entry 2 holds 5, past both textures, so textures[1] stays. The change after that wraps
		// to entry 0.
		Assert.Same(swapper.textures[1], swapped.mainTexture);
		EngineLoop.Run(0.12f);
		Assert.Same(swapper.textures[1], swapped.mainTexture);
		EngineLoop.Run(0.12f);
		Assert.Same(swapper.textures[0], swapped.mainTexture);
	}

	[Fact]
	public void DecoEyesWatchThePlayerWanderAndBlink()
	{
		Host.Reset();
		BoxCollider player = Host.Add<BoxCollider>("Player");
		// The player is 30 units along +z and the eye starts at the origin. After 3 seconds the
		// eye has wandered less than one unit and faces the player. The faux ray closes the eye on
		// entering and opens it again on leaving.
		player.transform.position = new Vector3(0, 0, 30);
		BoxCollider ray = Host.Add<BoxCollider>("Player_FauxRay");
		DecoEyeScript eye = Host.Add<SpriteRenderer>().gameObject.AddComponent<DecoEyeScript>();
		eye.eyeOpen = new[] { new Sprite() };
		eye.eyeClosed = new[] { new Sprite() };
		EngineLoop.Step();

		Assert.Same(eye.eyeOpen[0], eye.eyeSprite.sprite);
		EngineLoop.Run(3f);
		Assert.True(eye.transform.position.magnitude <= 1.001f);
		Assert.True(eye.transform.position.magnitude > 0f);
		Assert.InRange(Vector3.Dot(eye.transform.forward, (player.transform.position - eye.transform.position).normalized), 0.999f, 1.001f);
		Host.Touch(eye, ray);
		Assert.Same(eye.eyeClosed[0], eye.eyeSprite.sprite);
		Host.Touch(eye, ray, "OnTriggerExit");
		Assert.Same(eye.eyeOpen[0], eye.eyeSprite.sprite);
	}

	[Fact]
	public void CreditsScrollALineAtATime()
	{
		Host.Reset();
		CreditsScript credits = Host.Add<SuperTextMesh>().gameObject.AddComponent<CreditsScript>();
		credits.creditsFile = new TextAsset("Director\nWriter\nComposer");
		// Three rows show at a time, the middle one white and the outer ones gray, each row being
		// a color tag, its text and a newline. The expected texts show lines moving through the
		// rows about every 1.05 seconds, with Director coming back after Composer.
		credits.linesToShow = 3;
		EngineLoop.Step();

		EngineLoop.Run(1.05f);
		Assert.Equal("<c=gray>Director\n<c=white>\n<c=gray>\n", credits.stm.text);
		EngineLoop.Run(2.1f);
		Assert.Equal("<c=gray>\n<c=white>Writer\n<c=gray>Composer\n", credits.stm.text);
		EngineLoop.Run(1.05f);
		Assert.Equal("<c=gray>Director\n<c=white>\n<c=gray>Composer\n", credits.stm.text);
	}

	[Fact]
	public void MarbleRollsJumpsAndTheCameraFollows()
	{
		Host.Reset();
		MarbleController marble = Host.Add<Rigidbody>().gameObject.AddComponent<MarbleController>();
		marble.speed = 10f;
		MarbleCameraController follow = Host.Add<MarbleCameraController>();
		follow.marble = marble.gameObject;
		follow.transform.position = new Vector3(0, 5, -10);
		EngineLoop.Step();

		// With Horizontal held at 1, the marble reaches about 10 units a second sideways within a
		// second, covering 4 to 6 units. The camera matches the marble's x but keeps its own z of
		// -10.
		Input.SetAxis("Horizontal", 1);
		EngineLoop.Run(1f);
		Rigidbody body = marble.GetComponent<Rigidbody>();
		Assert.Equal(10f, body.velocity.x, 1);
		Assert.InRange(marble.transform.position.x, 4f, 6f);
		Assert.Equal(marble.transform.position.x, follow.transform.position.x);
		Assert.Equal(-10f, follow.transform.position.z);

		// The press is read in Update and pushed in the next FixedUpdate.
		Host.Tap("Jump");
		EngineLoop.Step();
		Assert.True(body.velocity.y > 0f);
		float rise = body.velocity.y;
		// After OnCollisionExit the marble counts as airborne, so the next press leaves the upward
		// speed unchanged.
		marble.SendMessage("OnCollisionExit");
		Host.Tap("Jump");
		EngineLoop.Step();
		Assert.Equal(rise, body.velocity.y);
		EngineLoop.Run(2.1f);
		Host.Tap("Jump");
		EngineLoop.Step();
		Assert.True(body.velocity.y > rise);
	}
}
