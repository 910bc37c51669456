namespace LansaLin
{
}
