namespace App.LicenceKeys {
    internal static class EncodedLicence {
        internal const string Payload = "BgIAAACkAABSU0ExAAQAAAEAAQBnapNgtRaEC7okvTsNiEZFU3LDFNJjk3szRMPvoMvcJ00x/o7OjABgx9lNSvZcNA56eYt2qKp8y8Wji5zxo9j8yUnxHepTJ20zXxH8Ji1k+9nUvvj/uY9I+YS7VI8ADTD0GqMpfNjfT8zOKTgZPDFqyE8bE8wcXkBGbJX8Fzs3qg==";
    }
}
