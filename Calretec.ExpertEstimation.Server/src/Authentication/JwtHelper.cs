/*
 * Issues and validates HS256 JWTs for a username using the base64 secret from
 * AuthConfig.JwtSecret. Both methods must use the same secret, issuer "EE" and audience "EEUsers",
 * so a token from GenerateJwtToken passes DecodeToken until its two hours run out. DecodeToken
 * returns the username, null when the token has expired, and a SecurityException for any other
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Authentication;

public static class JwtHelper
{
    public static string GenerateJwtToken(string username)
    {
        var key = AuthConfig.JwtSecret;
        if (string.IsNullOrEmpty(key))
        {
            Log.Error("JWT_SECRET is not set. Aborting.");
            throw new SecurityException("Cannot validate security!");
        }

        // A secret that is not valid base64 makes this throw FormatException, and nothing here
        // catches it.
        var byteArray = Convert.FromBase64String(key);

        // Required for HS256
        if (byteArray.Length < 32)
        {
            // A 32-byte secret, which is 44 base64 characters, passes; a 24-byte one, which is 32
            // characters, stops here.
            Log.Error($"JWT_SECRET key is too short! Length: {byteArray.Length} bytes.");
            throw new SecurityException("Cannot validate security!");
        }

        var creds = new SigningCredentials(new SymmetricSecurityKey(byteArray), SecurityAlgorithms.HmacSha256);

        var claims = new List<Claim>
        {
            new Claim(JwtRegisteredClaimNames.UniqueName, username),
            new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString())
        };

        // The random Jti makes every issued token distinct, even two tokens for the same user.
        var token = new JwtSecurityToken("EE", "EEUsers", claims, notBefore: null,
            expires: DateTime.UtcNow.AddHours(2), creds);
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    public static string DecodeToken(string token)
    {
        try
        {
            // A compact JWT has exactly two dots (header.payload.signature), so anything else is
            // turned away before parsing.
            if (string.IsNullOrEmpty(token) || token.Count(c => c == '.') != 2)
            {
                Log.Error("Invalid JWT format.");
                throw new SecurityException("Cannot validate security!");
            }

            var tokenHandler = new JwtSecurityTokenHandler();
            var key = AuthConfig.JwtSecret;
            if (string.IsNullOrEmpty(key))
            {
                Log.Debug("JWT_SECRET is not set, cannot validate token.");
                throw new SecurityException("Cannot validate security!");
            }
            
            var byteArray = Convert.FromBase64String(key);

            // A ClockSkew of zero removes the library's usual five-minute tolerance, so a token is
            // refused as soon as its expiry time passes.
            var validationParameters = new TokenValidationParameters()
            {
                ValidateIssuerSigningKey = true,
                IssuerSigningKey = new SymmetricSecurityKey(byteArray),
                ValidateIssuer = true, 
                ValidateAudience = true, 
                ValidateLifetime = true,
                ValidIssuer = "EE",
                ValidAudience = "EEUsers",
                ClockSkew = TimeSpan.Zero
            };

            var principal = tokenHandler.ValidateToken(token, validationParameters, out _);
            // The handler's inbound claim map may rename unique_name to the ClaimTypes.Name URI,
            // so both the raw and the mapped names are accepted.
            var username = principal.Claims.FirstOrDefault(c =>
                    c.Type == "unique_name" || 
                    c.Type == "name" || 
                    c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name" ||
                    c.Type == ClaimTypes.Name)
                ?.Value;
            if (string.IsNullOrEmpty(username))
            {
                Log.Debug("JWT does not contain a valid username.");
                throw new SecurityException("Cannot validate security!");
            }
            return username;

        }
        catch (SecurityTokenExpiredException ex)
        {
            Log.Warning($"Token validation failed: Token expired at {ex.Expires}. User must re-authenticate.");
            
            // Expiry is the only failure returned rather than thrown, so callers must check for
            // null.
            return null; 
        }
        catch (SecurityTokenException ex)
        {
            Log.Error($"SECURITY WARNING: Token decoding failed! {ex}");
            throw new SecurityException("Cannot validate security!");
        }
        catch (Exception ex)
        {
            // The SecurityExceptions thrown inside the try also land here, so they are logged
            // again and a new SecurityException is thrown.
            Log.Error($"SECURITY WARNING: Token decoding failed! {ex}");
            throw new SecurityException("Cannot validate security!");
        }
    }
}
