/*
 * Drives ScenePlayer through the Commands text interface and checks what it writes. Play reads
 * scenes.txt beside the test binaries, starts Program.FirstScene, runs each line in order through
 * one Commands, and returns everything written. The assembly attribute makes tests run one at a
 * time.
 */
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class PlayerTests
	{
		static string Play(params string[] lines)
		{
			StringWriter output = new StringWriter();
			// The player and the commands share one writer, so start-up messages and command
			// results land in one string.
			ScenePlayer player = new ScenePlayer(SceneTable.Read(Path.Combine(System.AppContext.BaseDirectory, "scenes.txt")), output);
			player.Start(Program.FirstScene);
			Commands commands = new Commands(player, output);
			foreach (string line in lines)
				commands.Run(line);
			return output.ToString();
		}

		[Fact]
		public void OpensAScreenCallsItsHandlerAndShowsItsLabel()
		{
			// The handler is called with 12500, and the label shows it with a thousands separator
			// as "12,500".
			string output = Play("open GetGoldController", "call GetGoldController.setGold 12500", "show GetGoldController");

			Assert.Contains("opened GetGoldController", output);
			Assert.Contains("goldLabel  [UILabel text=\"12,500\"]", output);
		}

		[Fact]
		public void ClickTouchesAScreensTabAndNotItsHiddenLayers()
		{
			// The click on SoundConfigLayer is refused because that layer is inactive, while the
			// visible tab checkbox is toggled.
			string output = Play("open MembershipConfigController", "click MembershipConfigController/Tab1Checkbox",
				"click MembershipConfigController/SoundConfigLayer", "call MembershipConfigController.setSoundConfigLayer",
				"show MembershipConfigController");

			Assert.Contains("Tab1Checkbox  [UICheckbox isChecked=False]", output);
			Assert.Contains("MembershipConfigController/SoundConfigLayer is not active", output);
			Assert.Contains("NoticeLayer (inactive)", output);
		}

		[Fact]
		public void UnknownCommandsComponentsAndPathsGetOneLineAndThePlayerGoesOn()
		{
			// Each bad line writes one message and the later lines still run. The setGold call
			// comes before the screen is opened, so it reports the component as not in the scene.
			string output = Play("jump", "open NoSuchScreen", "click Nowhere/Button", "call GetGoldController.setGold 1", "open GetGoldController", "call GetGoldController.nothing");

			Assert.Contains("unknown command: jump", output);
			Assert.Contains("no component NoSuchScreen", output);
			Assert.Contains("no object Nowhere/Button", output);
			Assert.Contains("no component GetGoldController in the scene", output);
			Assert.Contains("no method nothing with 0 argument(s) on GetGoldController", output);
		}
	}
}
