using Xunit;
public class Smoke { [Fact] public void Builds() { Assert.Equal(307, Utils.ParseFast("307")); } }
