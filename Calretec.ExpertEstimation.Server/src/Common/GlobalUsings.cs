// FolderPaths lives in Server.Common; most of the server names it without a using for that namespace.
global using Calretec.ExpertEstimation.Server.Common;
