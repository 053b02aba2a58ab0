using System.Collections.Generic;
using Xunit;

public class ContainersToolTests
{
	[Fact]
	public void ShuffleKeepsEveryItem()
	{
		List<int> items = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
		ContainersTool.Shuffle(items);
		items.Sort();
		Assert.Equal(new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 }, items);
	}
}
