# Runs the example as its users do and compares the last line it prints.
cd "$(dirname "$0")/.."
passed=0
failed=0
check()
{
    expected=$1
    shift
    got=$(dotnet run example.cs -- "$@" | tail -n 1)
    if [ "$got" = "$expected" ]; then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL: '$*' ended '$got', expected '$expected'"
    fi
}
check Released. owned
check Leased. paired owned
check Leased.
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
