// The start: does the phone's part, as an Android MainActivity would: sets the phone stand-in
// going, then hands it the app.
using System;
using GalroNor;
using PhoneStandIn;

var phone = new Phone(Console.In, Console.Out);
return phone.Run(new App());
