using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	[Fact]
	public void Loading()
	{
		Host.Boot();
		Assert.True(Host.Get("title").activeInHierarchy);
	}
}
