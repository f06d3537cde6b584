/// <summary>
/// Web failure kinds: the first four are numbered 0 to 3, and the rest have explicit codes, for
/// example UserAlreadyExists is 20.
/// </summary>
public enum WebError 
{
    NotSet,
    Unknown,
    Http,
    Deserialisation,

    NoUserWithEmailPasswordPair = 10,
    UserAlreadyExists = 20,
    EmailAdressIsInvalid = 21,
    UsernameIsNotAcceptable = 22,
    PasswordNotMatch = 40,
    UsernameExists = 50,
    FriendIsBlocked = 92,
    IsAlreadyFriend = 93,
    NoUserWithThisName = 120,
    NoUserWithThisEmail = 130
	
}
