using MelvaDex.Run;

namespace MelvaDex.Tests.Droid
{
    /// <summary>Ways into the app that many jobs start from, gone as a user goes.</summary>
    public static class Phones
    {
        /// <summary>A first start on a fresh phone, through the welcome page and the three intro pages (both consents accepted), to Main.</summary>
        public static Phone AtMain(string server, string locale = "en-GB")
        {
            var phone = Phone.Start(new PhoneOptions { Server = server, Locale = locale });
            phone.Execute("tap startTourButton");
            phone.WaitFor("viewpager: page 1 of 3");
            phone.Execute("tap continue_intro_btn");
            phone.Execute("tap agreementCheckBox");
            phone.Execute("tap continue_intro_btn");
            phone.Execute("tap agreementCheckBox");
            phone.Execute("tap continue_intro_btn");
            phone.WaitFor("activity MainActivity");
            return phone;
        }
    }
}
