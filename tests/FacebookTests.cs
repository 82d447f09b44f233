/*
 * Each test adds the GraphRequest or Pay page to a new object and starts play. It then fills named
 * fields and presses named buttons, and checks the text left in lastResponse and, for the photo,
 * lastResponseTexture.
 */
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using Xunit;

public class FacebookTests : SceneTest
{
    [Fact]
    public void GraphPageSendsTheQueryThePhotoRequestAndTheScreenshot()
    {
        var page = Make().AddComponent<GraphRequest>();
        Play();
        page.Type("Query", "me?fields=name");
        page.Press("Call Graph API");
        Assert.Contains("\"query\": \"me?fields=name\", \"method\": \"GET\"", page.lastResponse);
        page.Press("Get Profile Photo");
        Assert.StartsWith("Profile Photo Result", page.lastResponse);
        Assert.NotNull(page.lastResponseTexture);
        page.Press("Screenshot");
        // The screenshot's upload is checked only after Host.Run(0f), a host step in which no time
        // passes.
        Host.Run(0f);
        Assert.Contains("\"query\": \"me/photos\", \"method\": \"POST\", \"image\": \"fb_share.png", page.lastResponse);
    }

    [Fact]
    public void ProfilePhotoErrorShowsTheErrorWithoutAPicture()
    {
        var page = Make().AddComponent<GraphRequest>();
        Play();
        page.Press("Get Profile Photo");
        // ProfilePhotoCallback is not public, so it is called by reflection with a Result whose
        // only set field is Error.
        typeof(GraphRequest).GetMethod("ProfilePhotoCallback", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(page, new object[] { new Result { Error = "no picture" } });
        Assert.Equal("Profile Photo Error\nno picture", page.lastResponse);
        Assert.Null(page.lastResponseTexture);
    }

    [Fact]
    public void PayPageSendsTheTypedProductAndShowsUnpaid()
    {
        var page = Make().AddComponent<Pay>();
        Play();
        page.Type("Product", "sushi_pack");
        page.Press("Call Pay");
        // StartsWith lets more text follow the error line, while the product must match what was
        // typed and the quantity must be 1.
        Assert.StartsWith("Result: {\"product\": \"sushi_pack\", \"action\": \"purchaseitem\", \"quantity\": 1}\nError: unpaid", page.lastResponse);
    }
}
