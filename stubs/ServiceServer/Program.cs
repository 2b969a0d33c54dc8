// Stand-in of the congress server's service.php: POST form requests by `mode`, as Service.cs sends
// them. It keeps the participants in memory while it runs, logs each request on one line and
// builds each reply from what it was sent. It never sends or reveals an activation code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace ServiceServer
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSingleton(new ConcurrentDictionary<string, Participant>());
            var app = builder.Build();
            app.MapPost("/service.php", async (HttpRequest request, ConcurrentDictionary<string, Participant> participants) =>
            {
                var form = await request.ReadFormAsync();
                string Field(string name) => form[name].ToString();
                var mode = Field("mode");
                Console.WriteLine($"{mode}: " + string.Join(", ", form.Where(f => f.Key != "mode").Select(f => $"{f.Key}={f.Value}")));

                if (mode == "activation_code_request")
                {
                    return Field("email") == ""
                        ? Results.Text("No email address was given.")
                        : Results.Text($"Your request is received. The activation code will be sent to {Field("email")}.");
                }
                if (mode == "app_activation")
                {
                    var missing = new[] { "company", "device", "guid" }.FirstOrDefault(name => Field(name) == "");
                    if (missing != null)
                        return Results.Json(new { success = false, message = $"Activation failed: the {missing} is missing." });
                    if (!participants.TryAdd(Field("guid"), new Participant { Company = Field("company"), Device = Field("device") }))
                        return Results.Json(new { success = false, message = "Activation failed: this device is already registered." });
                    return Results.Json(new { success = true, message = $"The application is activated for {Field("company")}." });
                }

                var handled = new[] { "hotel_request", "transfer_request", "national_night", "partner_program", "post_program" };
                if (!handled.Contains(mode))
                    return Results.StatusCode(400);
                if (!participants.TryGetValue(Field("guid"), out var participant))
                    return Results.Text("Your device is not registered, so the request is refused.");

                switch (mode)
                {
                    case "hotel_request":
                        var nights = new List<string>();
                        if (Field("day_before") == "1") nights.Add("05.09. - 06.09.");
                        if (Field("day_after") == "1") nights.Add("08.09. - 09.09.");
                        var booking = $"Your booking for {Field("persons")} person(s), nights {string.Join(" and ", nights)}, is received. The confirmation will be sent to {Field("email")}.";
                        participant.Requests.Add(booking);
                        return Results.Text(booking);
                    case "transfer_request":
                        var transfer = $"Your transfer for {Field("name")}, flight {Field("flight_code")} landing on {Field("date")} at {Field("time")}, is ordered. The confirmation will be sent to {Field("email")}; the driver will call {Field("phone")}.";
                        participant.Requests.Add(transfer);
                        return Results.Text(transfer);
                    case "national_night":
                        participant.NationalNight = Field("preference");
                        return Results.Text($"National night choice {participant.NationalNight} is saved.");
                    case "partner_program":
                        participant.PartnerProgram = Field("partner_program");
                        return Results.Text($"Partner program answer {participant.PartnerProgram} is saved.");
                    default:
                        participant.PostProgram = Field("post_program");
                        return Results.Text($"Post congress program answer {participant.PostProgram} is saved.");
                }
            });
            return app;
        }
    }
}
